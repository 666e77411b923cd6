using System.Collections.Generic;

/// <summary>
/// The fingers down at once, for handlers of several touches together (see MultiTouchDelegates).
/// </summary>
public class ObserverMultiTouch
{
	public List<ObserverTouch> touches = new List<ObserverTouch>();
}
