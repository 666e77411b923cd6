using UnityEngine;

/// <summary>
/// An on-screen stick that appears where the finger goes down: the pad sits at the touch-down point
/// and the knob follows the finger up to radius (world units) away. Axes is the knob's offset over
/// radius (length at most 1); releasing the touch centres it.
/// </summary>
public class DynamicDpad : TouchSurface
{
	public float radius = 1f;

	private bool hasTouch;
	private bool moving;
	private Vector3 padWorld;
	private Vector3 knobWorld;
	private Vector2 axes;

	public Vector2 Axes
	{
		get { return axes; }
	}

	public bool HasTouch
	{
		get { return hasTouch; }
	}

	public bool HasNonZeroInput
	{
		get { return axes != Vector2.zero; }
	}

	/// <summary>The pad's world position at depth z.</summary>
	public Vector3 GetWorld(float z)
	{
		return new Vector3(padWorld.x, padWorld.y, z);
	}

	/// <summary>The knob's world position at depth z.</summary>
	public Vector3 GetKnobWorld(float z)
	{
		return new Vector3(knobWorld.x, knobWorld.y, z);
	}

	public override void HandleColliderTouchDown(ObserverTouch touch)
	{
		hasTouch = true;
		moving = false;
		padWorld = touch.worldPosition;
		knobWorld = padWorld;
		axes = Vector2.zero;
	}

	public override void HandleColliderBeginMove(ObserverTouch touch)
	{
		moving = true;
	}

	public override void HandleColliderMoving(ObserverTouch touch)
	{
		Vector2 offset = Vector2.ClampMagnitude((Vector2)(touch.worldPosition - padWorld), radius);
		knobWorld = padWorld + (Vector3)offset;
		axes = radius > 0f ? offset / radius : Vector2.zero;
	}

	public override void HandleColliderEndMove(ObserverTouch touch)
	{
		Release();
	}

	public override void HandleColliderTouchUp(ObserverTouch touch)
	{
		Release();
	}

	/// <summary>A cancel that only turns the touch into a drag keeps the stick.</summary>
	public override void HandleColliderTouchCancel(ObserverTouch touch)
	{
		if (!moving)
		{
			Release();
		}
	}

	private void Release()
	{
		hasTouch = false;
		moving = false;
		axes = Vector2.zero;
		knobWorld = padWorld;
	}
}
