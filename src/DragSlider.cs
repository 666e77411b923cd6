using System;
using UnityEngine;

/// <summary>
/// A slider dragged along its x axis: the knob moves between -length/2 and +length/2 (local x) and
/// the value runs from 0 to 1 across that span. It starts at defaultValue; each change raises
/// ValueChanged.
/// </summary>
public class DragSlider : TouchSurface
{
	public Transform knob;
	public float length = 4f;
	public float defaultValue;

	private float value;

	public event Action<float> ValueChanged;

	public float Value
	{
		get { return value; }
	}

	protected override void Start()
	{
		base.Start();
		SetValue(defaultValue);
	}

	public void SetValue(float newValue)
	{
		value = Mathf.Clamp01(newValue);
		if (knob != null)
		{
			Vector3 position = knob.localPosition;
			position.x = (value - 0.5f) * length;
			knob.localPosition = position;
		}
		if (ValueChanged != null) ValueChanged(value);
	}

	public override void HandleColliderTouchDown(ObserverTouch touch)
	{
		SetValueAt(touch);
	}

	public override void HandleColliderMoving(ObserverTouch touch)
	{
		SetValueAt(touch);
	}

	private void SetValueAt(ObserverTouch touch)
	{
		float x = transform.InverseTransformPoint(touch.worldPosition).x;
		SetValue(x / length + 0.5f);
	}
}
