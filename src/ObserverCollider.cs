using UnityEngine;

/// <summary>
/// A touch target: DragObserver calls the On… handlers for the touches that go down on this object's
/// collider, and they raise the matching events. Subclasses (ExtendedObserverCollider) filter by
/// overriding the handlers.
/// </summary>
[AddComponentMenu("Animation2D/ObserverCollider")]
public class ObserverCollider : MonoBehaviour
{
	public event ObserverColliderTouchEventHandler TouchDown;
	public event ObserverColliderTouchEventHandler TouchUp;
	public event ObserverColliderTouchEventHandler TouchCancel;
	public event ObserverColliderTouchEventHandler BeginMove;
	public event ObserverColliderTouchEventHandler Moving;
	public event ObserverColliderTouchEventHandler EndMove;

	public virtual void OnTouchDown(ObserverTouch touch)
	{
		if (TouchDown != null) TouchDown(touch);
	}

	public virtual void OnTouchUp(ObserverTouch touch)
	{
		if (TouchUp != null) TouchUp(touch);
	}

	public virtual void OnTouchCancel(ObserverTouch touch)
	{
		if (TouchCancel != null) TouchCancel(touch);
	}

	public virtual void OnBeginMove(ObserverTouch touch)
	{
		if (BeginMove != null) BeginMove(touch);
	}

	public virtual void OnMoving(ObserverTouch touch)
	{
		if (Moving != null) Moving(touch);
	}

	public virtual void OnEndMove(ObserverTouch touch)
	{
		if (EndMove != null) EndMove(touch);
	}
}
