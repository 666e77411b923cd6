/*
 * Draws one button per name in sceneName, each a tenth of the screen wide and high, that loads
 * that scene through Application.LoadLevel.
 */
using UnityEngine;

public class LoadSceneGUI : MonoBehaviour {

    public string[] sceneName;

    void OnGUI()
    {
        for (int i = 0; i < sceneName.Length; ++i)
        {
            if (GUILayout.Button("LOAD " + sceneName[i], new GUILayoutOption[] { GUILayout.Width((float)Screen.width / 10f), GUILayout.Height((float)Screen.height / 10f) }))
            {
                Application.LoadLevel(sceneName[i]);
            }
        }
    }
}
