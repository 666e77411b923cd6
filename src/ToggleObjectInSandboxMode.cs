/*
 * On Awake and each enable, sets its game object to ActiveInSandbox in sandbox levels and to the
 * opposite in other levels.
 */
using UnityEngine;

public class ToggleObjectInSandboxMode : MonoBehaviour {

	public bool ActiveInSandbox;

	void Awake()
	{
		SetObjectState();
	}
	
	void OnEnable()
	{
		SetObjectState();
    }
	
	private void SetObjectState()
	{		
		if(Settings.GameSettings.Instance.levelSettings.IsModeSandbox())
		{
			gameObject.SetActive(ActiveInSandbox);
		}
		else
		{
			gameObject.SetActive(!ActiveInSandbox);
		}		                
	}    
}
