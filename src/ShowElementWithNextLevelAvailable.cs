/*
 * Each time the game manager loads a level, activates its game object when a next level name
 * exists for the current mode and level index. It does the reverse when
 * stateWithNextLevelAvailable is false.
 */
using ParkingGame.Gameplay;
using Settings;
using UnityEngine;

public class ShowElementWithNextLevelAvailable : MonoBehaviour
{
    public bool stateWithNextLevelAvailable;

    void Awake()
    {
        ParkingGame.Gameplay.GameManager.Instance.LevelLoaded += HandleLevelLoaded;
    }

    void OnDestroy()
    {
        if (ParkingGame.Gameplay.GameManager.Instance != null)
        {
            ParkingGame.Gameplay.GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
        }
    }

    void HandleLevelLoaded()
    {
        SetState();
    }

    void Init()
    {
        SetState();
    }

    private void SetState()
    {
        SetState(NextLevelExists());
    }

	private bool NextLevelExists()
	{
        GameMode currentMode = Settings.GameSettings.Instance.levelSettings.GameMode;
		// currentMode is passed by ref, so GetNextLevelName may change it; only the returned name
		// is used here.
		string result = ParkingGame.Gameplay.GameManager.Instance.GetNextLevelName(ref currentMode, ParkingGame.Gameplay.GameManager.Instance.LevelIndex);
		// A null or empty name means there is no next level.
		return (!string.IsNullOrEmpty(result));
	}

    private void SetState(bool conditionMet)
    {
        if (conditionMet)
        {
			gameObject.SetActive(this.stateWithNextLevelAvailable);
        }
        else
        {
			gameObject.SetActive(!this.stateWithNextLevelAvailable);
		}
    }
}
