/*
 * Passes touch events to the ObserverCollider base only when they fit the gesture. A touch stays a
 * tap while its farthest distance from the start is under movementDistanceClose. The first move
 * past that turns it into a drag and cancels the tap. With requirePreciseTap off, every event
 * passes straight through.
 */
using UnityEngine;

[AddComponentMenu("Animation2D/ExtendedObserverCollider")]
public class ExtendedObserverCollider : ObserverCollider
{
	public bool requirePreciseTap = true;

	private bool isMoving = false;
	protected float sqrDistance = 0.0f;
	/// <summary>
	/// This is compared as a square, so 5 gives a limit of 25 on sqrDistance.
	/// </summary>
	private float movementDistanceClose = 5.0f;
	private Vector3 startWorldPosition = Vector3.zero;

	public override void OnTouchDown (ObserverTouch touch)
	{
		sqrDistance = 0.0f;
		isMoving = false;

		base.OnTouchDown (touch);
	}
	
	public override void OnTouchUp (ObserverTouch touch)
	{
		if(IsGestureTap (touch) || !isMoving)
			base.OnTouchUp (touch);
	}
	
	public override void OnBeginMove (ObserverTouch touch)
	{
		if(!requirePreciseTap || !IsGestureTap (touch))
			base.OnBeginMove (touch);
	}
	
	public override void OnMoving (ObserverTouch touch)
	{
		if(requirePreciseTap)
		{
			if(!IsGestureTap (touch))
			{
				if(isMoving)
					base.OnMoving (touch);
				else
				{
					isMoving = true;
					
					base.OnBeginMove (touch);
					base.OnTouchCancel (touch);
				}
			}
		}
		else
			base.OnMoving (touch);
	}
	
	public override void OnEndMove (ObserverTouch touch)
	{
		if(!requirePreciseTap || !IsGestureTap (touch))
			base.OnEndMove (touch);
	}

	private void MeasureDistance (ObserverTouch touch)
	{
		if(requirePreciseTap)
			sqrDistance = Mathf.Max(sqrDistance, (touch.worldPosition - touch.startWorldPosition).sqrMagnitude);
	}

	protected bool IsGestureTap (ObserverTouch touch)
	{
		if(!requirePreciseTap)
			return true;

		MeasureDistance (touch);

		if(sqrDistance < movementDistanceClose * movementDistanceClose)
			return true;

		return false;
	}
}
