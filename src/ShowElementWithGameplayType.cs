/*
 * Shows this object only while the level settings' gameplay type equals gameplayTypeEnabled,
 * checking at Awake and on each gameplay type change.
 */
using UnityEngine;

public class ShowElementWithGameplayType : MonoBehaviour {
    public GameplayType gameplayTypeEnabled;

    private void Awake()
	{
		Settings.GameSettings.Instance.levelSettings.GameplayTypeChanged += HandleGameplayModeChanged;
		HandleGameplayModeChanged(Settings.GameSettings.Instance.levelSettings.GameplayType);
	}
	
	private void OnDestroy()
	{
		Settings.GameSettings.Instance.levelSettings.GameplayTypeChanged -= HandleGameplayModeChanged;
	}
	
	private void HandleGameplayModeChanged(GameplayType gameplayType)
	{
		SetObjectActive(gameplayType);
	}

    private void SetObjectActive(GameplayType gameMode)
    {
        // SetActive(true) runs only when the object is not active in the hierarchy, and
        // SetActive(false) only when its own flag is set.
        if (gameMode == gameplayTypeEnabled && !gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        else if (gameMode != gameplayTypeEnabled && gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
