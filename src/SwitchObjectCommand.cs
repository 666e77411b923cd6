/*
 * Shows stateOn and hides stateOff when the switch turns on, and does the reverse when it turns
 * off, so one of the pair is active at a time.
 */
using ParkingGame;
using ParkingGame.Scoring;
using PluginAgents;
using UnityEngine;
using UnitySceneManager = ParkingGame.Gameplay.UnitySceneManager;

public class SwitchObjectCommand : SwitchButtonCommand
{
	public GameObject stateOn;
	public GameObject stateOff;

	protected override void HandleButtonStateChange(bool obj, SwitchButton button)
	{
	    base.HandleButtonStateChange(obj, button);

		stateOn.SetActive( obj );
		stateOff.SetActive( !obj );
	}
}
