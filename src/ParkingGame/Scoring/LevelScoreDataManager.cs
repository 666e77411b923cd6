using System;
using System.Collections.Generic;
using DataManagement;
using ParkingGame.Levels;

namespace ParkingGame.Scoring
{
	/// <summary>
	/// Loads and saves the players' level scores, one ScoresData per mode and difficulty, through the prefs store.
	/// A mode never played starts with its first level unlocked and the others locked.
	/// </summary>
	public class LevelScoreDataManager : DocsDataManager
	{
		private static LevelScoreDataManager instance;

		public static LevelScoreDataManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LevelScoreDataManager();
				}
				return instance;
			}
		}

		/// <summary>
		/// Raised after saved scores have changed, so lists and counters showing them can refresh.
		/// </summary>
		public event Action ScoreReloadHandler;

		private static string ScoresPath(GameMode gameMode, GameDifficulty gameDifficulty)
		{
			return "scores_" + gameMode + "_" + gameDifficulty;
		}

		/// <summary>
		/// Scores of every level of the mode, in level order, for the difficulty and vehicle.
		/// </summary>
		public List<LevelScoreData> LoadModeScores(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType vehicleType)
		{
			return ScoreRules.ExtractScores(vehicleType, LoadScoresData(gameMode, gameDifficulty));
		}

		/// <summary>
		/// Saves the scores of the mode's levels for the difficulty and vehicle.
		/// </summary>
		public void SaveModeScores(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType vehicleType, List<LevelScoreData> modeScores)
		{
			ScoresData scores = LoadScoresData(gameMode, gameDifficulty);
			ScoreRules.ApplyScores(vehicleType, modeScores, ref scores);
			SaveData(ScoresPath(gameMode, gameDifficulty), scores);
			OnScoreReload();
		}

		/// <summary>
		/// Unlocks the level at levelIndex for every vehicle the rules name; a level already unlocked or gold stays so.
		/// </summary>
		public void UnlockLevel(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType vehicleType, int levelIndex)
		{
			foreach (VehicleType vehicle in ScoreRules.GetVehiclesForLevelUnlock(vehicleType))
			{
				List<LevelScoreData> modeScores = LoadModeScores(gameMode, gameDifficulty, vehicle);
				if (levelIndex >= 0 && levelIndex < modeScores.Count && modeScores[levelIndex].LevelState == LevelState.Locked)
				{
					modeScores[levelIndex].LevelState = LevelState.Unlocked;
					SaveModeScores(gameMode, gameDifficulty, vehicle, modeScores);
				}
			}
		}

		/// <summary>
		/// Unlocks every level of every mode and difficulty.
		/// </summary>
		public void UnlockAllLevels()
		{
			foreach (GameMode gameMode in Enum.GetValues(typeof(GameMode)))
			{
				int levelCount = LevelDataManager.Instance.GetLevelList(gameMode).Length;
				foreach (GameDifficulty gameDifficulty in Enum.GetValues(typeof(GameDifficulty)))
				{
					for (int i = 0; i < levelCount; i++)
					{
						UnlockLevel(gameMode, gameDifficulty, VehicleType.Car, i);
					}
				}
			}
		}

		/// <summary>
		/// The saved scores, grown to one slot per level of the mode; the first level is always playable.
		/// </summary>
		private ScoresData LoadScoresData(GameMode gameMode, GameDifficulty gameDifficulty)
		{
			ScoresData scores = LoadData<ScoresData>(ScoresPath(gameMode, gameDifficulty)) ?? new ScoresData();
			int levelCount = LevelDataManager.Instance.GetLevelList(gameMode).Length;
			while (scores.ModeScores.Count < levelCount)
			{
				scores.ModeScores.Add(new Dictionary<VehicleType, LevelScoreData>());
			}
			if (levelCount > 0)
			{
				if (scores.ModeScores[0].Count == 0)
				{
					scores.ModeScores[0][VehicleType.Car] = new LevelScoreData();
				}
				foreach (LevelScoreData first in scores.ModeScores[0].Values)
				{
					if (first.LevelState == LevelState.Locked)
					{
						first.LevelState = LevelState.Unlocked;
					}
				}
			}
			return scores;
		}

		private void OnScoreReload()
		{
			if (ScoreReloadHandler != null)
			{
				ScoreReloadHandler();
			}
		}
	}
}
