/*
 * Keeps a switch button in step with one steering hand value. The first SteeringHandSet event sets
 * its initial state, and after that it follows SteeringHandChanged. Turning the switch on sets
 * this hand on SteeringButtonsControll.
 */
using UnityEngine;

public class SetSteeringLayoutHandCommand : SwitchButtonCommand
{
	public SteeringHand handValue;

	protected override void Awake ()
	{
		base.Awake();

		SteeringButtonsControll.Instance.SteeringHandSet += HandleSteeringButtonsControllInstanceSteeringHandSet;
	}

	protected void OnDestroy ()
	{
		if(SteeringButtonsControll.Instance)
		{
			SteeringButtonsControll.Instance.SteeringHandChanged -= HandleSteeringHandChanged;
		}
	}

	/// <summary>
	/// Runs once: it unsubscribes itself, then sets the default and current state without firing
	/// StateChange, and only then starts following changes.
	/// </summary>
	void HandleSteeringButtonsControllInstanceSteeringHandSet (SteeringHand obj)
	{
		SteeringButtonsControll.Instance.SteeringHandSet -= HandleSteeringButtonsControllInstanceSteeringHandSet;

		button.defaultState = obj == handValue;
		button.SetStateWithoutEvent(button.defaultState);
		button.OnInit();

		SteeringButtonsControll.Instance.SteeringHandChanged += HandleSteeringHandChanged;

	}

	/// <summary>
	/// Changes state without events, so following the controller never calls SetSteeringHand back.
	/// </summary>
	void HandleSteeringHandChanged (SteeringHand obj)
	{
		if(button.State && obj != handValue)
		{
			button.SetStateWithoutEvent(false);
		}
		else if (!button.State && obj == handValue)
		{
			button.SetStateWithoutEvent(true);
		}
	}


	protected override void HandleButtonStateChange(bool obj, SwitchButton button)
	{
		base.HandleButtonStateChange(obj,button);

		// Only switching on sets the hand; switching off sends nothing.
		if(obj)
		{
			SteeringButtonsControll.Instance.SetSteeringHand(handValue);	
		}
	}
}
