/*
 * Shows Time.timeScale in a text area and writes the parsed value back on each GUI pass; text that
 * fails to parse sets it to 0.
 */
using UnityEngine;

public class GUITimeScale : MonoBehaviour {
	
    void OnGUI()
    {
        string ts = GUILayout.TextArea(Time.timeScale.ToString());
        float f;
        float.TryParse(ts,out f);

        Time.timeScale = f;

    }
}
