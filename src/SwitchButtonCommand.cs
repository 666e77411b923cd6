/*
 * Base for switch button commands. It uses the assigned SwitchButton, or else finds one on itself
 * or a child, and forwards its state changes to an overridable handler.
 */
using UnityEngine;

public class SwitchButtonCommand : MonoBehaviour 
{
	public SwitchButton button;

	protected virtual void Awake()
	{
		if(button == null)
		{
			button = GetComponent<SwitchButton>();
		}
		if(button == null)
		{
			button = GetComponentInChildren<SwitchButton>();
		}

		button.StateChange+= HandleButtonStateChange;
	}

	protected virtual void HandleButtonStateChange (bool obj, SwitchButton button)
	{

	}
}
