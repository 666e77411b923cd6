/*
 * Deactivates its game object when the level's game mode matches any entry in gameMode. The check
 * runs on Awake and on each enable, and it only ever switches the object off.
 */
using UnityEngine;

public class DisableObjectInMode : MonoBehaviour {

    public GameMode[] gameMode;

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
        for (int i = 0; i < gameMode.Length; i++)
        {
            if (Settings.GameSettings.Instance.levelSettings.GameMode == gameMode[i])
            {
                gameObject.SetActive(false);                
                break;
            }
        }
    }
}
