/*
 * Shows one of two objects to match the gear stick state, reading gearStick.State directly. The
 * view refreshes on each StateChange and whenever the indicator is enabled.
 */
using UnityEngine;

public class GearIndicator : MonoBehaviour {
	public GearStick gearStick;
	public GameObject[] states;
	
	void Awake() 
	{
       gearStick.StateChange += HandleGearStickStateChange;       
	}
	
	void OnEnable() 
	{
		HandleGearStickStateChange(gearStick.State, gearStick.LastState);
	}
	
	void HandleGearStickStateChange(int state, int lastState)
	{
		if (states != null && states.Length > 1)
		{
			states[0].SetActive(!ParkingGame.Util.IntToBool(gearStick.State));
			states[1].SetActive(ParkingGame.Util.IntToBool(gearStick.State));
		}
	}
}
