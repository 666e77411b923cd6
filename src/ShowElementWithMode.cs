/*
 * Shows this object only while the current game mode equals gameModeActive, checking at Start and
 * on every game mode change.
 */
using UnityEngine;

public class ShowElementWithMode : MonoBehaviour {

    public GameMode gameModeActive;

    void Start()
	{
		Settings.GameSettings.Instance.levelSettings.GameModeChanged += HandleGameSettingsInstancelevelSettingsGameModeChanged;
		SetObjectActive(Settings.GameSettings.Instance.levelSettings.GameMode);
	}

	private void OnDestroy()
	{
		Settings.GameSettings.Instance.levelSettings.GameModeChanged -= HandleGameSettingsInstancelevelSettingsGameModeChanged;
	}
	
	private void HandleGameSettingsInstancelevelSettingsGameModeChanged(GameMode gameMode)
	{
		SetObjectActive(gameMode);
	}

    private void SetObjectActive(GameMode gameMode) {
        // True is set only when the object is inactive in the hierarchy, and false only when its
        // own active flag is on.
        if (gameMode == gameModeActive && !gameObject.activeInHierarchy) {
            gameObject.SetActive(true);
        }
		else if (gameMode != gameModeActive && gameObject.activeSelf) {
            gameObject.SetActive(false);
        }
    }
}
