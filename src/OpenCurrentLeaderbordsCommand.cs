/*
 * Shows the leaderboard that matches the current level settings: game mode, difficulty, vehicle
 * type and level name.
 */
using UnityEngine;
using UnityEngine.UI;
using ParkingGame.Scoring;

public class OpenCurrentLeaderbordsCommand : ButtonCommand
{
    void Start()
    {
    }

    protected override void HandlePressed(Button button)
    {
        base.HandlePressed(button);

        // The values are read at press time, so they reflect whatever the set-mode, set-difficulty
        // and set-vehicle commands stored last.
        LeaderboardManager.Instance.ShowLeaderboard(
            Settings.GameSettings.Instance.levelSettings.GameMode,
            Settings.GameSettings.Instance.levelSettings.GameDifficulty,
            Settings.GameSettings.Instance.levelSettings.VehicleType,
            Settings.GameSettings.Instance.levelSettings.LevelName);
    }
}
