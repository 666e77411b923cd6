using System;
using UnityEngine;

/// <summary>
/// The on-screen gear lever: state 0 drives forward, 1 reverses. Each press of its button moves it
/// to the other state, raises StateChange and asks PlayerInput for the gear (GearUp / GearDown).
/// </summary>
public class GearStick : MonoBehaviour
{
	public const int Forward = 0;
	public const int Reverse = 1;

	public Button button;

	public event Action<int, int> StateChange;

	public int State { get; private set; }
	public int LastState { get; private set; }

	void Start()
	{
		if (button != null)
		{
			button.ButtonUp += HandleButtonUp;
		}
	}

	void OnDestroy()
	{
		if (button != null)
		{
			button.ButtonUp -= HandleButtonUp;
		}
	}

	void HandleButtonUp(Button b)
	{
		SetState(State == Forward ? Reverse : Forward);
	}

	public void SetState(int state)
	{
		if (state == State)
		{
			return;
		}
		LastState = State;
		State = state;
		if (StateChange != null) StateChange(State, LastState);
		if (PlayerInput.Instance != null)
		{
			PlayerInput.Instance.RegisterActionInput(State == Reverse ? PlayerInput.InputActions.GearDown : PlayerInput.InputActions.GearUp);
		}
	}
}
