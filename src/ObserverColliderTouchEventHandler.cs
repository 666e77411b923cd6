/// <summary>
/// Callback receiving a single ObserverTouch.
/// </summary>
public delegate void ObserverColliderTouchEventHandler(ObserverTouch touch);
