/*
 * Draws a button, an eighth of the screen in each dimension, that unlocks every level through
 * LevelScoreDataManager.
 */
using UnityEngine;

public class GUIUnlockAll : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnGUI()
    {
        if (GUILayout.Button("UNLOCK ALL LEVELS", new GUILayoutOption[] { GUILayout.Width((float)Screen.width / 8f), GUILayout.Height((float)Screen.height / 8f) }))
        {
            ParkingGame.Scoring.LevelScoreDataManager.Instance.UnlockAllLevels();
        }
    }
}
