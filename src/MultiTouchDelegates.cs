/// <summary>
/// A callback for one ObserverMultiTouch, and an argumentless dispatch callback.
/// </summary>
public delegate void MultiTouchDelegate(ObserverMultiTouch touch);

public delegate void MultiTouchDispatchDelegate();
