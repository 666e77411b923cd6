/*
 * Stores the inspector-chosen difficulty in the shared level settings on press; the
 * current-leaderboard command reads it from there.
 */
using ParkingGame;
using ParkingGame.Scoring;
using PluginAgents;
using UnityEngine;
using UnitySceneManager = ParkingGame.Gameplay.UnitySceneManager;

public class SetGameDifficultyCommand : ButtonCommand
{
    public GameDifficulty gameDifficulty;

    protected override void HandlePressed(Button button)
    {
        base.HandlePressed(button);

        Settings.GameSettings.Instance.levelSettings.GameDifficulty = gameDifficulty;
    }
}
