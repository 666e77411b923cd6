using System;
using UnityEngine;

/// <summary>
/// A button that flips a boolean State on each press, raising StateChange before ButtonUp. It starts
/// (in Start, after the commands' Awake have set defaultState) in defaultState without an event and
/// raises Init. stateOn / stateOff, when set, are shown for the matching state.
/// </summary>
public class SwitchButton : Button
{
	[SerializeField]
	private bool _defaultState;
	public GameObject stateOn;
	public GameObject stateOff;

	private bool state;

	public event Action<bool, SwitchButton> StateChange;
	public event Action<SwitchButton> Init;

	public bool defaultState
	{
		get { return _defaultState; }
		set { _defaultState = value; }
	}

	public bool State
	{
		get { return state; }
		set
		{
			if (state == value) return;
			SetStateWithoutEvent(value);
			if (StateChange != null) StateChange(state, this);
		}
	}

	protected override void Start()
	{
		base.Start();
		SetStateWithoutEvent(defaultState);
		OnInit();
	}

	public void SetStateWithoutEvent(bool value)
	{
		state = value;
		if (stateOn != null) stateOn.SetActive(state);
		if (stateOff != null) stateOff.SetActive(!state);
	}

	public void OnInit()
	{
		if (Init != null) Init(this);
	}

	protected override void OnButtonUp()
	{
		State = !State;
		base.OnButtonUp();
	}
}
