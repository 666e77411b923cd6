using System.Collections.Generic;
using ParkingGame;
using ParkingGame.GameConfiguration;
using ParkingGame.Gameplay;
using ParkingGame.Scoring;
using Settings;
using UnityEngine;

/// <summary>
/// Shows how many missions across every mode have at least one star, as "earned/total" plus
/// titleAppendix.
/// </summary>
public class MissionCountForAllGameModes : MonoBehaviour
{
  public string titleAppendix = string.Empty;
  public exSpriteFont title;
  private GameMode gameMode;
  private GameDifficulty gameDifficulty;
  private VehicleType vehicleType;
  private List<LevelScoreData> modeScores;

  private void Awake()
  {
    GameSettings.Instance.levelSettings.GameModeChanged += HandleGameModeChanged;
    GameSettings.Instance.levelSettings.GameDifficultyChanged += HandleGameDifficultyChanged;
    GameSettings.Instance.levelSettings.VehicleTypeChanged += HandleVehicleTypeChanged;
    LevelScoreDataManager.Instance.ScoreReloadHandler += Refresh;
    // GameManager may not exist yet, so subscribing to GameFinished waits for InstanceInit.
    if (!(bool) GameManager.Instance)
      GameManager.InstanceInit += HandleGameManagerInstanceInit;
    else
      HandleGameManagerInstanceInit();
    Refresh();
  }

  private void HandleGameManagerInstanceInit() => GameManager.Instance.GameFinished += HandleGameFinished;

  private void OnDestroy()
  {
    // GameSettings may already be gone when this is destroyed, so its events are detached only if
    // it still exists.
    if (GameSettings.Instance != null)
    {
      GameSettings.Instance.levelSettings.VehicleTypeChanged -= HandleVehicleTypeChanged;
      GameSettings.Instance.levelSettings.GameDifficultyChanged -= HandleGameDifficultyChanged;
      GameSettings.Instance.levelSettings.GameModeChanged -= HandleGameModeChanged;
    }
    if ((bool) GameManager.Instance)
      GameManager.Instance.GameFinished -= HandleGameFinished;
    // Always detach, since the InstanceInit subscription may still be pending.
    GameManager.InstanceInit -= HandleGameManagerInstanceInit;
    LevelScoreDataManager.Instance.ScoreReloadHandler -= Refresh;
  }

  private void HandleGameFinished() => Refresh();

  private void HandleGameModeChanged(GameMode obj) => Refresh();

  private void HandleVehicleTypeChanged(VehicleType obj) => Refresh();

  private void HandleGameDifficultyChanged(GameDifficulty obj) => Refresh();

  private void Refresh()
  {
    int completedMissions = 0;
    int allMissions = 0;
    foreach (KeyValuePair<GameMode, GameModeConfig> modeConfig in GameConfigDataManager.Instance.Config.ModeConfigs)
    {
      // Each mode uses its own configured vehicle type, not the selected one; only the difficulty
      // comes from the current settings.
      List<LevelScoreData> levelScoreDataList = LevelScoreDataManager.Instance.LoadModeScores(modeConfig.Key, GameSettings.Instance.levelSettings.GameDifficulty, modeConfig.Value.VehicleType);
      // A mode with no saved scores adds nothing to either count.
      if (levelScoreDataList != null)
      {
        foreach (LevelScoreData levelScoreData in levelScoreDataList)
        {
          ++allMissions;
          // Every entry adds to the total, but only active levels with stars add to the earned
          // count. Example: 3 entries, one inactive, one active with 0 stars, one with 2 stars,
          // show "1/3".
          if (levelScoreData.LevelState != LevelState.INACTIVE && levelScoreData.StarCount > 0)
            ++completedMissions;
        }
      }
    }
    title.text = completedMissions + "/" + allMissions + titleAppendix;
    title.Commit();
  }
}
