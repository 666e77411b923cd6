using System;
using UnityEngine;

/// <summary>
/// An integer state from 0 to statesCount - 1. It starts in defaultState (in Start, after commands'
/// Awake may have loaded it); IncreaseState and DecreaseState step it round. Every change calls
/// OnStateChange, which raises StateChange(state, lastState).
/// </summary>
public class StateControll : MonoBehaviour
{
	public int statesCount = 2;
	[SerializeField]
	private int _defaultState;

	private int state;
	private int lastState;

	public event Action<int, int> StateChange;

	public int defaultState
	{
		get { return _defaultState; }
		set { _defaultState = value; }
	}

	public int State
	{
		get { return state; }
		set
		{
			lastState = state;
			state = value;
			OnStateChange();
		}
	}

	protected virtual void Start()
	{
		State = defaultState;
	}

	public void IncreaseState()
	{
		State = (state + 1) % statesCount;
	}

	public void DecreaseState()
	{
		State = (state - 1 + statesCount) % statesCount;
	}

	protected virtual void OnStateChange()
	{
		if (StateChange != null) StateChange(state, lastState);
	}
}
