/*
 * Draws a button a tenth of the screen high that calls DevicePerformance.Instance.SetShaders(true)
 * when pressed.
 */
using UnityEngine;
using Performance;
public class GUISetShaders : MonoBehaviour {

	void Start () {
	
	}

	void OnGUI () 
    {
        if (GUILayout.Button("SET SHADER", new GUILayoutOption[] { GUILayout.Height((float)Screen.height / 10f) } ))
        {
            DevicePerformance.Instance.SetShaders(true);
        }
	}
	
}
