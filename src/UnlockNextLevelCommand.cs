/*
 * Skip-level button for the end of a game. It hides itself when the current level is the last in
 * the current mode's list. On press it unlocks the next level for the current mode, difficulty and
 * vehicle, uses one skip-level consumable and hides itself.
 */
using ParkingGame;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using ParkingGame.Scoring;
using UnityEngine.UI;

public class UnlockNextLevelCommand : ButtonCommand
{
    protected override void Awake()
    {
        base.Awake();

        if (GameManager.Instance != null)
        {	
            if (GameManager.Instance.GameState == GameState.EndGameScreen)
            {
                // When the game has already ended by the time this runs, the last-level check is
                // done at once rather than waiting for GameFinished.
                OnEnable();
            }
            GameManager.Instance.GameFinished += HandleGameFinished;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (GameManager.Instance != null)
        {			
            GameManager.Instance.GameFinished -= HandleGameFinished;
        }
    }

    /// <summary>
    /// Unity also calls this on every enable, so the check repeats each time the button is shown.
    /// </summary>
    void OnEnable()
    {
        string[] levels = LevelDataManager.Instance.GetLevelList( Settings.GameSettings.Instance.levelSettings.GameMode );

        // For example, with 10 levels and LevelIndex 9, 10 >= 10 hides the button because no next
        // level exists.
        if (GameManager.Instance.LevelIndex + 1 >= levels.Length)
            gameObject.SetActive(false);
    }

    void HandleGameFinished()
    {
        OnEnable();
    }

    protected override void HandlePressed(Button button)
    {
        base.HandlePressed(button);

        // The next level index is the current one plus one; it is the same index checked in
        // OnEnable.
        LevelScoreDataManager.Instance.UnlockLevel(Settings.GameSettings.Instance.levelSettings.GameMode,
            Settings.GameSettings.Instance.levelSettings.GameDifficulty,
            Settings.GameSettings.Instance.levelSettings.VehicleType,
            GameManager.Instance.LevelIndex + 1);

        IAP.StoreManager.Instance.UseConsumableItem(IAP.IAPItemID.iap_skip_level);

        gameObject.SetActive(false);
    }

}
