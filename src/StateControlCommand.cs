/*
 * Base for commands that react to the StateControll on the same GameObject; subclasses override
 * the handler, which gets the new and the last state.
 */
using UnityEngine;

public class StateControlCommand : MonoBehaviour 
{
	protected StateControll controll;
	
	protected virtual void Awake()
	{
		controll = GetComponent<StateControll>();
		controll.StateChange+= HandleControllStateChange;
	}

	protected virtual void HandleControllStateChange(int state, int lastState)
	{

	}
}
