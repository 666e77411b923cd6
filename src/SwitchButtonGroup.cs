/*
 * Makes a set of SwitchButtons behave as a radio group: turning one on turns off the one that was
 * on before. Unless allowButtonDisabling is set, turning off the current button turns it back on.
 */
using UnityEngine;

public class SwitchButtonGroup : MonoBehaviour
{
	public SwitchButton[] buttons;

	public bool allowButtonDisabling;

	private SwitchButton currentButton;

	private void Awake()
	{
		// With no buttons assigned, every SwitchButton under this object joins the group.
		if(buttons == null || buttons.Length == 0){
			buttons = GetComponentsInChildren<SwitchButton>();
		}
		foreach (SwitchButton button in buttons) {
			button.StateChange += HandleButtonStateChange;
			button.Init += HandleInit;
			if(button.defaultState) {

				if(currentButton == null) {
					currentButton = button;
				}
				else {

					// Only the first button marked default keeps that flag; later ones are
					// cleared.
					button.defaultState = false;
				}
			}
		}
	}

	private void HandleInit(SwitchButton button)
	{
		// A button that starts on clears every other button, silently, and becomes current.
		if(button.State) {
				
			foreach (SwitchButton b in buttons) {
				b.SetStateWithoutEvent(false);
			}
			currentButton = button;
			button.SetStateWithoutEvent(true);
		}
	}

	private void HandleButtonStateChange(bool state, SwitchButton button)
	{
			if(state && currentButton != button) {
				
				if(currentButton != null) {
					
					// SetStateWithoutEvent keeps this handler from running again for the button
					// being turned off.
					currentButton.SetStateWithoutEvent(false);
				}
				currentButton = button;
			}
			else if(!allowButtonDisabling && !state && currentButton == button) {

				// Setting State raises StateChange again, but with true and the same current
				// button it changes nothing.
				currentButton.State = true;
			}
	}
}
