/*
 * Draws the static labelContent as a GUI label; any code can set that text.
 */
using UnityEngine;

public class GUIDebugLabel : MonoBehaviour {
    public static string labelContent;
    void OnGUI()
    {
        GUILayout.Label(labelContent);
    }
}
