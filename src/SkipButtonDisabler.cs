/*
 * When the game finishes or level data reloads, sets its game object to state if the next level is
 * not locked or the current level is the last one. Otherwise it sets the object to the opposite.
 */
using UnityEngine;

public class SkipButtonDisabler : MonoBehaviour
{
    public bool state;

    void Awake()
    {
        ParkingGame.Gameplay.GameManager.Instance.GameFinished += HandleLevelDataReloaded;
        ParkingGame.Gameplay.GameManager.Instance.LevelDataReloaded += HandleLevelDataReloaded;
    }

    void OnDestroy()
    {
        if (ParkingGame.Gameplay.GameManager.Instance != null)
        {
            ParkingGame.Gameplay.GameManager.Instance.LevelDataReloaded -= HandleLevelDataReloaded;
            ParkingGame.Gameplay.GameManager.Instance.GameFinished -= HandleLevelDataReloaded;
        }
    }

    void HandleLevelDataReloaded()
    {
        int currentIndex = ParkingGame.Gameplay.GameManager.Instance.LevelIndex;
        // With 10 levels and index 9, there is no next entry, so the last level also gets state.
        if ((currentIndex + 1) < ParkingGame.Gameplay.GameManager.Instance.CurrentModeScoreData.Count)
        {
            // Any level state other than Locked counts as available.
            if (ParkingGame.Gameplay.GameManager.Instance.CurrentModeScoreData[currentIndex + 1].LevelState != global::ParkingGame.Scoring.LevelScoreData.State.Locked)
            {
                gameObject.SetActive(state);                
                return;
            }
        }
        else
        {
            gameObject.SetActive(state);
            return;
        }
        
        gameObject.SetActive(!state);
    }
}
