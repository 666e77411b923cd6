/*
 * On every GUI pass, shows the camera's far clip distance in a text field and applies any text
 * that parses as a float.
 */
using UnityEngine;

public class GUICameraFarClipPlane : MonoBehaviour {

    Camera cam;

    string fcl = string.Empty;
	void Start () 
    {
        cam = GetComponent<Camera>();
	}
    void OnGUI()
    {
        // The text is refilled from the camera on each pass, so input that fails to parse is
        // dropped.
        fcl = cam.farClipPlane.ToString();
        fcl = GUILayout.TextField(fcl);
        float newVal;
        if (float.TryParse(fcl, out newVal))
        {
            cam.farClipPlane = newVal;
        }
    }
}
