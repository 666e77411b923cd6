/*
 * Toggles inverted input from a touchable button, keeping a stored preference, two visual objects
 * and the flight manager's input mode in step. Start applies the stored value, then listens for
 * touches, flight-manager invert events and menu openings; every path ends in SetOn or SetOff,
 * which write the preference, swap visuals and set the mode.
 */
using UnityEngine;
using PluginAgents;

public class InvertJoystickButton : MonoBehaviour
{
	private ObserverCollider oc;
	public GameObject visON;
	public GameObject visOFF;
	private bool isON;

	/// <summary>
	/// Removes both handlers, each guarded because that manager's instance may be null.
	/// </summary>
	private void OnDestroy()
	{
		if (FlightManager.Instance != null) {
			FlightManager.Instance.InvertInput -= new InvertInputAction(HandleInvertJoy);
		}
		if (MenuManager.Instance != null) {
			MenuManager.Instance.MenuOpen -= new System.Action<MenuWindow>(HandleMenuOpen);
		}
	}
		
	void Start () {
		Check ();
		
		oc=GetComponent<ObserverCollider>();
		oc.TouchDown+=HandleTouchDown;

		if(Application.loadedLevelName!="menu" && FlightManager.Instance!=null){
			FlightManager.Instance.InvertInput+=HandleInvertJoy;
		}
		MenuManager.Instance.MenuOpen += new System.Action<MenuWindow>(HandleMenuOpen);
	}

	void HandleMenuOpen (MenuWindow obj)
	{
		Check ();
	}

	void Check(){
		// A missing key yields 100 and counts as off, like 0; any other value leaves the visuals
		// unchanged.
		switch (RemotePrefsAgent.GetInt ("invertInput", 100)) {
		case 0:
			SetOff ();
			break;
		case 1:
			SetOn ();
			break;
		case 100:
			SetOff ();
			break;
		}
	}
	void HandleInvertJoy(bool invert){
		
		// Acts only when the state differs, so a repeated event does not rewrite the preference.
		if(invert && !isON){
			SetOn();
		}
		else if(!invert && isON){
			SetOff();
		}
	}
	
	void HandleTouchDown (ObserverTouch touch)
	{
		if(isON){
			SetOff();
		}
		else{
			SetOn();
		}
		if(Application.loadedLevelName!="menu" && FlightManager.Instance!=null){
			FlightManager.Instance.SetInvertInputMode(isON);
		}

	}
	 
	void SetOn(){
		RemotePrefsAgent.SetInt ("invertInput", 1);
		isON=true;
		visON.SetActive(true);
		visOFF.SetActive(false);
		if(FlightManager.Instance!=null){
			FlightManager.Instance.SetInvertInputMode(true);
		}
		
	}
	
	void SetOff(){
		RemotePrefsAgent.SetInt ("invertInput", 0);
		isON=false;
		visON.SetActive(false);
		visOFF.SetActive(true);
		if(FlightManager.Instance!=null){
			FlightManager.Instance.SetInvertInputMode(false);
		}
	}
}
