/*
 * Keeps a switch button in step with one steering layout type number. The first SteeringTypeSet
 * event sets its initial state, and after that it follows SteeringTypeChanged. Turning the switch
 * on makes this type current on SteeringButtonsControll.
 */
using UnityEngine;

public class SetSteeringLayoutTypeCommand : SwitchButtonCommand 
{
	public int typeValue;

	protected override void Awake ()
	{
		base.Awake();
		
		SteeringButtonsControll.Instance.SteeringTypeSet += HandleSteeringButtonsControllInstanceSteeringTypeSet;
	}

	protected void OnDestroy ()
	{
		if(SteeringButtonsControll.Instance)
		{
			SteeringButtonsControll.Instance.SteeringTypeChanged -= HandleSteeringTypeChanged;
		}
	}
	
	/// <summary>
	/// For example, with typeValue 2, a change to 1 turns this button off and a change back to 2
	/// turns it on, neither firing StateChange.
	/// </summary>
	void HandleSteeringTypeChanged (int obj)
	{
		if(button.State && obj != typeValue)
		{
			button.SetStateWithoutEvent(false);
		}
		else if (!button.State && obj == typeValue)
		{
			button.SetStateWithoutEvent(true);
			// Its switch group takes it as the one on, as at the start.
			button.OnInit();
		}
	}

	/// <summary>
	/// Runs once: it unsubscribes itself, then sets the default and current state silently, and
	/// only then subscribes to later changes.
	/// </summary>
	void HandleSteeringButtonsControllInstanceSteeringTypeSet (int obj)
	{
		SteeringButtonsControll.Instance.SteeringTypeSet -= HandleSteeringButtonsControllInstanceSteeringTypeSet;

		button.defaultState = typeValue == obj;
		button.SetStateWithoutEvent(button.defaultState);
		button.OnInit();

		SteeringButtonsControll.Instance.SteeringTypeChanged += HandleSteeringTypeChanged;
	}

	protected override void HandleButtonStateChange(bool obj, SwitchButton button)
	{
		base.HandleButtonStateChange(obj, button);
		
		// Only the switch being turned on sets the type; turning it off sends nothing.
		if(obj)
		{
			SteeringButtonsControll.Instance.SetSteeringType(typeValue);	
		}

	}
}
