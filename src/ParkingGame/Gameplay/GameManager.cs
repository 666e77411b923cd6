using System;
using System.Collections.Generic;
using ParkingGame.GameConfiguration;
using ParkingGame.Levels;
using ParkingGame.Scoring;
using Settings;
using UnityEngine;

namespace ParkingGame.Gameplay
{
	/// <summary>
	/// The game scene's round: loads the chosen level (its settings and elements), places the scene's vehicle at the
	/// start, runs the clock once the vehicle moves, and ends the round when the vehicle stands in the parking place
	/// (or a GameFinishMonitor says so), when the time runs out, or on a crash if the config says so. A finished
	/// round is scored, saved and unlocks the next level.
	/// </summary>
	public class GameManager : MonoBehaviour
	{
		/// <summary>
		/// Converts the vehicle's speed in units per second to km/h.
		/// </summary>
		public float unitToKm = 3.6f;

		/// <summary>
		/// Speed the vehicle must exceed for the round to start, and stay under to count as parked.
		/// </summary>
		public float standingSpeed = 0.5f;

		/// <summary>
		/// The scene's parking place marker, put where each loaded level has its parking place.
		/// </summary>
		public Transform parkingPlace;

		public static event Action InstanceInit;

		public event Action LevelPreload;
		public event Action LevelLoaded;
		public event Action LevelDataReloaded;
		public event Action VehicleLoaded;
		public event Action GameStarted;
		public event Action GameFinished;
		public event Action GameRestart;
		public event Action EndGameAnimationStarted;

		private static GameManager instance;

		public static GameManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<GameManager>();
				}
				return instance;
			}
		}

		public Vehicle Vehicle { get; private set; }

		public GameObject Trailer { get; private set; }

		public GameObject[] Trailers { get; private set; }

		public VehicleSize VehicleSize { get; private set; }

		public GameState GameState { get; private set; }

		public GameResult GameResult { get; private set; }

		public IScore Score { get; private set; }

		public int LevelIndex { get; private set; }

		public List<LevelScoreData> CurrentModeScoreData { get; private set; }

		public LevelSettings CurrentLevelSettings { get; private set; }

		public bool NextUnlocked { get; private set; }

		public bool IsLevelLoaded { get; private set; }

		public bool IsPaused { get; private set; }

		public bool IsGameStarted
		{
			get { return GameState == GameState.Playing; }
		}

		public bool IsInfiniteTime { get; private set; }

		public float ElapsedTime { get; private set; }

		public float PenaltyTime { get; private set; }

		/// <summary>
		/// The level's time limit.
		/// </summary>
		public float BestTime { get; private set; }

		public float TimeLeft
		{
			get { return Mathf.Max(0f, BestTime - ElapsedTime - PenaltyTime); }
		}

		private void Awake()
		{
			instance = this;
			GameState = GameState.LoadingUnityScene;
			LevelScoreDataManager.Instance.ScoreReloadHandler += HandleScoreReload;
			if (InstanceInit != null)
			{
				InstanceInit();
			}
		}

		private void Start()
		{
			LoadLevel();
		}

		private void OnDestroy()
		{
			LevelScoreDataManager.Instance.ScoreReloadHandler -= HandleScoreReload;
			if (Vehicle != null)
			{
				Vehicle.VehicleCollision -= HandleVehicleCollision;
			}
			if (instance == this)
			{
				instance = null;
			}
		}

		/// <summary>
		/// Loads the level named in the settings (the mode's first when none is named) into this scene, replacing
		/// the elements of any level loaded before.
		/// </summary>
		public void LoadLevel()
		{
			bool reload = IsLevelLoaded;
			GameState = GameState.LoadingLevel;
			if (LevelPreload != null)
			{
				LevelPreload();
			}
			PauseLevel(false);

			LevelSelection selection = GameSettings.Instance.levelSettings;
			string[] levels = LevelDataManager.Instance.GetLevelList(selection.GameMode);
			if (string.IsNullOrEmpty(selection.LevelName) && levels.Length > 0)
			{
				selection.LevelName = levels[0];
			}
			LevelIndex = Array.IndexOf(levels, selection.LevelName);
			string sceneryName;
			GameConfigDataManager.Instance.Config.TryGetSceneryName(selection.GameMode, selection.LevelName, out sceneryName);
			selection.SceneryName = sceneryName;

			LevelData levelData = LevelDataManager.Instance.LoadLevelData(selection.GameMode, selection.LevelName, selection.VehicleType);
			CurrentLevelSettings = levelData != null && levelData.Settings != null ? levelData.Settings : new LevelSettings();
			if (parkingPlace != null)
			{
				parkingPlace.position = CurrentLevelSettings.ParkingPosition;
				parkingPlace.rotation = Quaternion.Euler(0f, CurrentLevelSettings.ParkingRotation, 0f);
			}
			LevelElementManager.Instance.ClearElements();
			if (levelData != null && levelData.Elements != null)
			{
				CreateElements(levelData.Elements);
			}

			GameSettings.Instance.loadedLevelSettings.CopyFrom(selection);
			CurrentModeScoreData = LevelScoreDataManager.Instance.LoadModeScores(selection.GameMode, selection.GameDifficulty, selection.VehicleType);
			BestTime = CurrentLevelSettings.TargetTime;
			IsInfiniteTime = BestTime <= 0f || selection.IsModeSandbox();
			ResetRound();
			IsLevelLoaded = true;

			if (LevelLoaded != null)
			{
				LevelLoaded();
			}
			if (reload && LevelDataReloaded != null)
			{
				LevelDataReloaded();
			}
			LoadVehicle();
			GameState = GameState.WaitingForPlayer;
		}

		/// <summary>
		/// Plays the loaded level again from the start.
		/// </summary>
		public void RestartLevel()
		{
			GameState = GameState.RestartingLevel;
			if (GameRestart != null)
			{
				GameRestart();
			}
			GameSettings.Instance.levelSettings.CopyFrom(GameSettings.Instance.loadedLevelSettings);
			LoadLevel();
		}

		/// <summary>
		/// Starts the round's clock; called when the vehicle first moves, or by vehicles that know better.
		/// </summary>
		public void StartGame()
		{
			if (GameState != GameState.WaitingForPlayer)
			{
				return;
			}
			GameState = GameState.Playing;
			if (GameStarted != null)
			{
				GameStarted();
			}
		}

		/// <summary>
		/// Stops (or resumes) the game clock and physics.
		/// </summary>
		public void PauseLevel(bool pause)
		{
			IsPaused = pause;
			Time.timeScale = pause ? 0f : 1f;
		}

		public void PauseLevelImmediate()
		{
			PauseLevel(true);
		}

		/// <summary>
		/// Ends the running round. A finished round is scored, its best result saved and the next level unlocked.
		/// </summary>
		public void EndGame(GameResult result)
		{
			if (GameState != GameState.Playing)
			{
				return;
			}
			GameResult = result;
			GameState = GameState.EndGameAnimation;
			if (EndGameAnimationStarted != null)
			{
				EndGameAnimationStarted();
			}

			bool finished = result == GameResult.Finished;
			Score = new TimeScore(finished, ElapsedTime + PenaltyTime, CurrentLevelSettings.TargetTime);
			if (finished && LevelIndex >= 0 && LevelIndex < CurrentModeScoreData.Count)
			{
				SaveScore();
			}
			CheckNextUnlocked();

			GameState = GameState.EndGameScreen;
			if (GameFinished != null)
			{
				GameFinished();
			}
		}

		private void CheckNextUnlocked()
		{
			GameMode nextMode = GameSettings.Instance.loadedLevelSettings.GameMode;
			string nextLevel = GetNextLevelName(ref nextMode, LevelIndex);
			NextUnlocked = nextLevel != null && (nextMode != GameSettings.Instance.loadedLevelSettings.GameMode || CurrentModeScoreData[LevelIndex + 1].LevelState != LevelState.Locked);
		}

		/// <summary>
		/// Saved scores changed on the end screen (the next level unlocked by a skip or a purchase): the mode's scores
		/// are read again and LevelDataReloaded raised, so the end window offers the next level.
		/// </summary>
		private void HandleScoreReload()
		{
			if (GameState != GameState.EndGameScreen)
			{
				return;
			}
			LevelSelection loaded = GameSettings.Instance.loadedLevelSettings;
			CurrentModeScoreData = LevelScoreDataManager.Instance.LoadModeScores(loaded.GameMode, loaded.GameDifficulty, loaded.VehicleType);
			CheckNextUnlocked();
			if (LevelDataReloaded != null)
			{
				LevelDataReloaded();
			}
		}

		/// <summary>
		/// Name of the level after levelIndex: the next of the mode, or past the mode's last level the first level of
		/// the next mode in the config's mode order (gameMode is then changed to it); null when there is none.
		/// </summary>
		public string GetNextLevelName(ref GameMode gameMode, int levelIndex)
		{
			string[] levels = LevelDataManager.Instance.GetLevelList(gameMode);
			if (levelIndex + 1 < levels.Length)
			{
				return levels[levelIndex + 1];
			}
			GameMode[] order = GameConfigDataManager.Instance.Config.GameModeOrder;
			int modeIndex = Array.IndexOf(order, gameMode);
			if (modeIndex >= 0 && modeIndex + 1 < order.Length)
			{
				string[] nextLevels = LevelDataManager.Instance.GetLevelList(order[modeIndex + 1]);
				if (nextLevels.Length > 0)
				{
					gameMode = order[modeIndex + 1];
					return nextLevels[0];
				}
			}
			return null;
		}

		private void Update()
		{
			if (GameState == GameState.WaitingForPlayer && Vehicle != null && Mathf.Abs(Vehicle.Velocity) > standingSpeed)
			{
				StartGame();
			}
			if (GameState != GameState.Playing)
			{
				return;
			}
			ElapsedTime += Time.deltaTime;
			if (!IsInfiniteTime && TimeLeft <= 0f && GameConfigDataManager.Instance.Config.TimeSettings.TimeoutBehaviour == TimeoutBehaviour.EndGame)
			{
				EndGame(GameResult.Failed);
			}
			else if (IsVehicleParked() && FindObjectOfType<GameFinishMonitor>() == null)
			{
				EndGame(GameResult.Finished);
			}
		}

		/// <summary>
		/// True when the vehicle stands (under standingSpeed) with its position inside the level's parking place.
		/// </summary>
		public bool IsVehicleParked()
		{
			if (Vehicle == null || Mathf.Abs(Vehicle.Velocity) > standingSpeed)
			{
				return false;
			}
			Vector3 local = Quaternion.Inverse(Quaternion.Euler(0f, CurrentLevelSettings.ParkingRotation, 0f)) * (Vehicle.transform.position - CurrentLevelSettings.ParkingPosition);
			Vector3 size = CurrentLevelSettings.ParkingSize;
			return Mathf.Abs(local.x) <= size.x * 0.5f && Mathf.Abs(local.z) <= size.z * 0.5f;
		}

		private void ResetRound()
		{
			ElapsedTime = 0f;
			PenaltyTime = 0f;
			Score = null;
			NextUnlocked = false;
		}

		private void SaveScore()
		{
			LevelScoreData levelScore = CurrentModeScoreData[LevelIndex];
			bool firstFinish = levelScore.TimeBest <= 0f;
			if (Score.finalScore > levelScore.ScoreBest)
			{
				levelScore.ScoreBest = Score.finalScore;
				Score.isHighscore = true;
			}
			if (firstFinish || Score.ScoredTime < levelScore.TimeBest)
			{
				levelScore.TimeBest = Score.ScoredTime;
			}
			levelScore.StarCount = Mathf.Max(levelScore.StarCount, Score.StarCount);
			levelScore.LevelState = levelScore.StarCount >= TimeScore.MaxStars ? LevelState.Gold : LevelState.Unlocked;
			Score.isFirst = firstFinish;

			LevelSelection loaded = GameSettings.Instance.loadedLevelSettings;
			LevelScoreDataManager.Instance.SaveModeScores(loaded.GameMode, loaded.GameDifficulty, loaded.VehicleType, CurrentModeScoreData);
			LeaderboardManager.Instance.ReportScore(loaded.GameMode, loaded.GameDifficulty, loaded.VehicleType, loaded.LevelName, Score.finalScore);
			if (LevelIndex + 1 < CurrentModeScoreData.Count)
			{
				LevelScoreDataManager.Instance.UnlockLevel(loaded.GameMode, loaded.GameDifficulty, loaded.VehicleType, LevelIndex + 1);
				CurrentModeScoreData = LevelScoreDataManager.Instance.LoadModeScores(loaded.GameMode, loaded.GameDifficulty, loaded.VehicleType);
			}
		}

		/// <summary>
		/// Each element list is keyed by the Resources path of the element's prefab.
		/// </summary>
		private void CreateElements(Dictionary<string, List<LevelElementSerializable>> elements)
		{
			foreach (KeyValuePair<string, List<LevelElementSerializable>> group in elements)
			{
				GameObject prefab = Resources.Load(group.Key, typeof(GameObject)) as GameObject;
				foreach (LevelElementSerializable serializable in group.Value)
				{
					GameObject element = Instantiate(prefab);
					element.name = prefab.name;
					LevelElement levelElement = element.GetComponent<LevelElement>() ?? element.AddComponent<LevelElement>();
					levelElement.elementPath = group.Key;
					levelElement.ElementSerializable = serializable;
				}
			}
		}

		/// <summary>
		/// Finds the scene's vehicle, puts it at the level's start standing still, in the garage's upgrades and colour,
		/// and measures it.
		/// </summary>
		private void LoadVehicle()
		{
			if (Vehicle == null)
			{
				Vehicle = FindObjectOfType<Vehicle>();
				if (Vehicle == null)
				{
					return;
				}
				Vehicle.VehicleCollision += HandleVehicleCollision;
			}
			Vehicle.transform.position = CurrentLevelSettings.StartPosition;
			Vehicle.transform.rotation = Quaternion.Euler(0f, CurrentLevelSettings.StartRotation, 0f);
			Rigidbody body = Vehicle.GetComponent<Rigidbody>();
			if (body != null)
			{
				body.velocity = Vector3.zero;
				body.angularVelocity = Vector3.zero;
			}
			Garage.GarageUpgrades.ApplyUpgrades(Vehicle, GameSettings.Instance.loadedLevelSettings.VehicleType);
			Color color;
			if (GameSettings.Instance.vehicleColors.TryGetValue(GameSettings.Instance.loadedLevelSettings.VehicleType, out color))
			{
				Garage.GarageVehicle.Paint(Vehicle.gameObject, color);
			}
			VehicleSize = MeasureVehicle();
			if (VehicleLoaded != null)
			{
				VehicleLoaded();
			}
		}

		private VehicleSize MeasureVehicle()
		{
			VehicleSize size = new VehicleSize();
			size.totalBounds = new Bounds(Vehicle.transform.position, Vector3.zero);
			foreach (Collider collider in Vehicle.GetComponentsInChildren<Collider>())
			{
				size.totalBounds.Encapsulate(collider.bounds);
			}
			size.cabBounds = size.totalBounds;
			size.trailersBounds = new Bounds[0];
			return size;
		}

		/// <summary>
		/// A crash into a level's obstacle lets it react and adds its time penalty to the round.
		/// </summary>
		private void HandleVehicleCollision(Collision collision)
		{
			Obstacle obstacle = collision.collider != null ? collision.collider.GetComponentInParent<Obstacle>() : null;
			if (obstacle != null && GameState == GameState.Playing)
			{
				obstacle.ReactToCollision(collision);
				PenaltyTime += obstacle.collisionPenalty;
			}
			if (GameState == GameState.Playing && GameConfigDataManager.Instance.Config.EndGameAtCrash)
			{
				EndGame(GameResult.Failed);
			}
		}
	}
}
