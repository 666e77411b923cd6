/*
 * Sets this object active or inactive depending on whether a remote parameter's value equals
 * targetValue, rechecking when the object is enabled, when initialization completes and on
 * refresh.
 */
using UnityEngine;

public class ShowElementWithRemoteParameterValue : MonoBehaviour {
	public bool stateWithValue;
	public RemoteParamName paramName;
	public string targetValue;

	void Awake() {
		ApplicationInitialization.InitializedEvent += SetState;
		ApplicationInitialization.Refresh += SetState;
	}

	void OnEnable() {
		SetState();
	}

	private void OnDestroy()
	{
		ApplicationInitialization.InitializedEvent -= SetState;
		ApplicationInitialization.Refresh -= SetState;
	}
	
	void OnFacebookLiked() {
		SetState();
	}

	private void SetState() {
		// A match gives stateWithValue, and any other value gives the opposite.
		if (PluginManagerUtil.GetRemoteParameter(paramName) == targetValue) {
			gameObject.SetActive(stateWithValue);
		}
		else {
			gameObject.SetActive(!stateWithValue);
		}
	}
}
