using System;
using System.Collections.Generic;
using UnityEngine;

namespace Settings
{
	/// <summary>
	/// Holds the player's choices for the next level (levelSettings) and those of the level now loaded (loadedLevelSettings).
	/// Lives for the whole run, so the choices made in the menu reach the game scene.
	/// </summary>
	public class GameSettings
	{
		private static GameSettings instance;

		public static GameSettings Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameSettings();
				}
				return instance;
			}
		}

		/// <summary>
		/// What the menu chose: the level to load next.
		/// </summary>
		public LevelSelection levelSettings = new LevelSelection();

		/// <summary>
		/// Copy of levelSettings taken when a level has been loaded.
		/// </summary>
		public LevelSelection loadedLevelSettings = new LevelSelection();

		/// <summary>
		/// The colour the garage shows each vehicle in, by its type; the level's vehicle of that type is painted with it.
		/// </summary>
		public Dictionary<VehicleType, Color> vehicleColors = new Dictionary<VehicleType, Color>();
	}

	/// <summary>
	/// One choice of mode, difficulty, vehicle, gameplay type, level and scenery; each change is announced.
	/// </summary>
	public class LevelSelection
	{
		public event Action<GameMode> GameModeChanged;
		public event Action<GameDifficulty> GameDifficultyChanged;
		public event Action<VehicleType> VehicleTypeChanged;
		public event Action<GameplayType> GameplayTypeChanged;

		private GameMode gameMode = GameMode.Career;
		private GameDifficulty gameDifficulty;
		private VehicleType vehicleType;
		private GameplayType gameplayType;

		public string LevelName { get; set; }

		public string SceneryName { get; set; }

		public GameMode GameMode
		{
			get { return gameMode; }
			set
			{
				gameMode = value;
				if (GameModeChanged != null)
				{
					GameModeChanged(value);
				}
			}
		}

		public GameDifficulty GameDifficulty
		{
			get { return gameDifficulty; }
			set
			{
				gameDifficulty = value;
				if (GameDifficultyChanged != null)
				{
					GameDifficultyChanged(value);
				}
			}
		}

		public VehicleType VehicleType
		{
			get { return vehicleType; }
			set
			{
				vehicleType = value;
				if (VehicleTypeChanged != null)
				{
					VehicleTypeChanged(value);
				}
			}
		}

		public GameplayType GameplayType
		{
			get { return gameplayType; }
			set
			{
				gameplayType = value;
				if (GameplayTypeChanged != null)
				{
					GameplayTypeChanged(value);
				}
			}
		}

		public bool IsModeSandbox()
		{
			return gameMode == GameMode.Sandbox;
		}

		/// <summary>
		/// Copies the choice into this one without raising the change events.
		/// </summary>
		public void CopyFrom(LevelSelection other)
		{
			gameMode = other.gameMode;
			gameDifficulty = other.gameDifficulty;
			vehicleType = other.vehicleType;
			gameplayType = other.gameplayType;
			LevelName = other.LevelName;
			SceneryName = other.SceneryName;
		}
	}
}
