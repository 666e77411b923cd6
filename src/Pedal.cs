using UnityEngine;

/// <summary>
/// A touch pedal: fully pressed while touched, released otherwise. It feeds PlayerInput through an
/// InputControll named inputName ("Throttle" or "Brakes") that it adds to its object.
/// </summary>
public class Pedal : TouchSurface
{
	public string inputName = "Throttle";

	private InputControll input;

	protected override void Awake()
	{
		base.Awake();
		input = gameObject.AddComponent<InputControll>();
		input.name = inputName;
	}

	public override void HandleColliderTouchDown(ObserverTouch touch)
	{
		input.Value = 1f;
	}

	public override void HandleColliderTouchUp(ObserverTouch touch)
	{
		input.Value = 0f;
	}

	public override void HandleColliderTouchCancel(ObserverTouch touch)
	{
		input.Value = 0f;
	}
}
