/*
 * Load button for the level after the current one. When a game finishes or level data reloads, it
 * works out the next level name and game mode, and it hides itself unless the next level is
 * unlocked. On press it writes those values into the shared level settings, then loads the game
 * scene through the base command.
 */
using ParkingGame;
using ParkingGame.Gameplay;
using UnityEngine;
using UnitySceneManager = ParkingGame.Gameplay.UnitySceneManager;

public class LoadNextLevelCommand : LoadLevelCommand
{
    string  levelToLoad;
    GameMode nextGameMode;

    protected override void Awake()
    {
        base.Awake();

        GameManager.Instance.GameFinished += HandleLevelFinished;
        GameManager.Instance.LevelDataReloaded += HandleLevelFinished;

        // The scene is fixed; which level plays there is set through LevelSettings.LevelName on
        // press.
        levelName = UnitySceneManager.GameSceneName;
    }

    void HandleLevelFinished()
    {
        nextGameMode = Settings.GameSettings.Instance.levelSettings.GameMode;
        gameObject.SetActive(GameManager.Instance.NextUnlocked);
        // nextGameMode starts as the current mode and is passed by ref, so it may come back
        // changed.
        levelToLoad = GameManager.Instance.GetNextLevelName(ref nextGameMode, GameManager.Instance.LevelIndex);
    }

    protected override void HandlePressed(Button button)
    {
        Debug.Log(levelToLoad);
        if (nextGameMode != Settings.GameSettings.Instance.levelSettings.GameMode)
        {
            Settings.GameSettings.Instance.levelSettings.GameMode = nextGameMode;
        }

        Settings.GameSettings.Instance.levelSettings.LevelName = levelToLoad;

        base.HandlePressed(button);
    }
}
