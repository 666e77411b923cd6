/*
 * Shows a text field, a tenth of the screen in each dimension, that edits the current level's
 * scenery name directly.
 */
using UnityEngine;

public class GUIDisplayLevelSettings : MonoBehaviour {

    void OnGUI()
    {
        Settings.GameSettings.Instance.levelSettings.SceneryName = GUILayout.TextField(Settings.GameSettings.Instance.levelSettings.SceneryName, new GUILayoutOption[] { GUILayout.Width(Screen.width/10), GUILayout.Height(Screen.height/10)});
    }
}
