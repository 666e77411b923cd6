/*
 * Drives the game end to end through the host. Each test loads a scene from the start's registered
 * scenes, acts through taps, button handlers, GUI clicks, axes and run time, then asserts on the
 * game's singletons, the scene's objects and the saved scores. Most helpers run a couple of frames
 * after acting so that the game has reacted before the asserts look. Round tests wait out the
 * start lights before driving. Progression tests read back the Career, Normal, Car score list,
 * whose slots are zero-based level indices. HostTest's constructor gives each test a fresh host, a
 * new data folder and default settings.
 */
using System;
using System.Collections.Generic;
using ParkingGame.Achievements;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using ParkingGame.Scoring;
using Settings;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>
	/// The game's flow from the start: choices in the menu, the level list, a round in the game scene (career level1
	/// parks 20 units ahead of the start, within 60 seconds), its score and the progression it unlocks.
	/// </summary>
	public class FlowTests : HostTest
	{
		/// <summary>
		/// Registers the start's scenes, loads the named one, then runs two frames so the scene's
		/// objects have run before a test finds them by name.
		/// </summary>
		static void Load(string scene)
		{
			Start.Scenes.Register();
			Host.LoadScene(scene);
			Host.RunFrames(2);
		}

		/// <summary>
		/// Calls the button's touch-up handler directly, with no collider, instead of tapping at a
		/// screen point. GameObject.Find only returns active objects, so the named button must be
		/// showing. The two frames let the handler's menus or scene loads take effect before the
		/// asserts.
		/// </summary>
		static void Press(string name)
		{
			GameObject.Find(name).GetComponent<Button>().HandleColliderTouchUp(null);
			Host.RunFrames(2);
		}

		/// <summary>What the game prints while act runs.</summary>
		static string Printed(Action act)
		{
			System.IO.StringWriter output = new System.IO.StringWriter();
			System.IO.TextWriter console = Console.Out;
			// Output goes to the StringWriter only while act runs. The finally puts the previous
			// writer back even if act throws, so later tests print as before.
			Console.SetOut(output);
			try
			{
				act();
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		/// <summary>Waits out the start lights, then drives to stop at z.</summary>
		static void WaitAndDriveTo(float z)
		{
			Host.RunSeconds(4.5f);
			// DriveTo stops once the vehicle is within 0.2 of z and nearly still. With 19.5 it
			// ends on level1's place 20 units ahead, and with 5 or 8 it ends short of the place.
			DriveTo(z);
		}

		[Fact]
		public void TheMenuButtonsChooseModeDifficultyAndVehicleAndTheListFollowsTheMode()
		{
			Load(UnitySceneManager.MenuSceneName);
			// level3 shows in the list the menu opens with. After the switch to Sandbox below it
			// is gone, which is how the list is seen to follow the mode.
			Assert.True(GameObject.Find("level3") != null);

			// Sandbox waits for the Career levels: while one is locked the popup offers them all instead.
			Tap("SandboxButton");
			// The first Sandbox tap leaves the mode at Career and opens the stars purchase menu
			// instead.
			Assert.Equal(GameMode.Career, GameSettings.Instance.levelSettings.GameMode);
			Assert.Equal("StarsPurchaseMenu", MenuManager.Instance.CurrentMenu.name);
			Tap("StarsBackButton");
			// Unlocking every level through the GUI is what lets the next Sandbox tap change the
			// mode.
			Host.ClickGui("UNLOCK ALL LEVELS");
			Host.RunFrames(2);

			Tap("SandboxButton");
			Tap("KidsButton");
			Tap("CarButton");

			Assert.Equal(GameMode.Sandbox, GameSettings.Instance.levelSettings.GameMode);
			Assert.Equal(GameDifficulty.Kids, GameSettings.Instance.levelSettings.GameDifficulty);
			Assert.Equal(VehicleType.Car, GameSettings.Instance.levelSettings.VehicleType);
			// The mode label, plus level2 present and level3 absent, show that the Sandbox list
			// has replaced the Career one.
			Assert.Equal("Sandbox", GameObject.Find("ModeName").GetComponent<exSpriteFont>().text);
			Assert.True(GameObject.Find("level2") != null);
			Assert.True(GameObject.Find("level3") == null);
		}

		[Fact]
		public void TappingAnOpenLevelLoadsItWithItsElementsAndTheVehicleAtTheStart()
		{
			Load(UnitySceneManager.MenuSceneName);
			GameObject level2 = GameObject.Find("level2");
			// level2 starts locked, so tapping it sets the unlock popup to level number 2 and does
			// not load anything. level1 stays open in the list.
			Assert.True(level2.transform.Find("LOCKED").gameObject.activeSelf);
			Tap("level2");
			Assert.Equal(2, UnlockLevel.Instance.LevelNumber);
			Assert.True(GameObject.Find("level1").transform.Find("OPEN").gameObject.activeSelf);

			Tap("level1");
			Host.RunFrames(2);

			Assert.Equal(UnitySceneManager.GameSceneName, UnitySceneManager.CurrentSceneName);
			GameManager game = GameManager.Instance;
			// LevelIndex is zero-based: level1 is index 0, with a 60-second target time.
			Assert.Equal(0, game.LevelIndex);
			Assert.Equal(60f, game.CurrentLevelSettings.TargetTime);
			Assert.Equal(GameState.WaitingForPlayer, game.GameState);
			Assert.True(game.Vehicle != null);
			// The vehicle starts at the origin, and the parking place lies 20 units ahead in z.
			Assert.Equal(Vector3.zero, game.Vehicle.transform.position);
			Assert.Equal(2, Array.FindAll(LevelElementManager.Instance.GetAllElements(), e => e.name == "Cone").Length);
			Assert.Equal("level1", GameSettings.Instance.loadedLevelSettings.LevelName);
		}

		[Fact]
		public void ParkingInThePlaceFinishesTheRoundWithStarsSavesItAndUnlocksTheNextLevel()
		{
			Load(UnitySceneManager.GameSceneName);
			bool started = false;
			// The handler is hooked before the drive, because the round starts during it.
			GameManager.Instance.GameStarted += () => started = true;

			WaitAndDriveTo(19.5f);

			GameManager game = GameManager.Instance;
			Assert.True(started);
			Assert.Equal(GameState.EndGameScreen, game.GameState);
			Assert.Equal(GameResult.Finished, game.GameResult);
			// Only the range is checked here. StarsFollowTheTimeAgainstTheLimit pins exact star
			// counts for given times.
			Assert.InRange(game.Score.StarCount, 1, 3);
			Assert.True(game.NextUnlocked);
			Assert.StartsWith("PARKED!", GameObject.Find("Result").GetComponent<exSpriteFont>().text);
			// The saved list is indexed by level. Slot 0 holds level1's stars and best time, slot
			// 1 (level2) is now unlocked and slot 2 (level3) stays locked, so one finish opens one
			// level.
			List<LevelScoreData> saved = LevelScoreDataManager.Instance.LoadModeScores(GameMode.Career, GameDifficulty.Normal, VehicleType.Car);
			Assert.Equal(game.Score.StarCount, saved[0].StarCount);
			Assert.Equal(game.Score.ScoredTime, saved[0].TimeBest);
			Assert.Equal(LevelState.Unlocked, saved[1].LevelState);
			Assert.Equal(LevelState.Locked, saved[2].LevelState);

			// A restart of the start shows the next level open in the list.
			Host.Reset();
			// After the host reset, ResetSettings drops the in-memory choices as a new start
			// would. The menu then shows level2 open and level1's first star from the round saved
			// above.
			ResetSettings();
			Load(UnitySceneManager.MenuSceneName);
			Assert.True(GameObject.Find("level2").transform.Find("OPEN").gameObject.activeSelf);
			Assert.True(GameObject.Find("level1").transform.Find("Star1").gameObject.activeSelf);
		}

		[Fact]
		public void TheNextLevelButtonLoadsTheNextLevelInTheSameSceneAndTheMenuButtonGoesBack()
		{
			Load(UnitySceneManager.GameSceneName);
			bool reloaded = false;
			// Hooked before the drive so that a reload from any point of the round is caught.
			GameManager.Instance.LevelDataReloaded += () => reloaded = true;
			WaitAndDriveTo(19.5f);

			// The next level loads in the same scene. LevelDataReloaded fires, LevelIndex moves to
			// 1 with a 50-second target, and the vehicle is back at the origin waiting.
			Press("NextLevelButton");

			Assert.True(reloaded);
			Assert.Equal(1, GameManager.Instance.LevelIndex);
			Assert.Equal(50f, GameManager.Instance.CurrentLevelSettings.TargetTime);
			Assert.Equal(GameState.WaitingForPlayer, GameManager.Instance.GameState);
			Assert.Equal(Vector3.zero, GameManager.Instance.Vehicle.transform.position);

			// The end window is opened directly so that its MenuButton is active for Find.
			MenuManager.Instance.OpenMenu("GameEnd", false);
			Press("MenuButton");
			Assert.Equal(UnitySceneManager.MenuSceneName, UnitySceneManager.CurrentSceneName);
		}

		[Fact]
		public void GoingBackToTheMenuUnloadsTheGameSceneWithoutAnError()
		{
			Load(UnitySceneManager.GameSceneName);
			// The scene switch runs while output is captured, and any printed text containing
			// Exception fails the test.
			string printed = Printed(() =>
			{
				Host.ClickGui("LOAD menu");
				Host.RunFrames(2);
			});
			Assert.Equal(UnitySceneManager.MenuSceneName, UnitySceneManager.CurrentSceneName);
			Assert.DoesNotContain("Exception", printed);
		}

		[Fact]
		public void TheNextLevelButtonShowsTheGamesLoadingWindow()
		{
			Load(UnitySceneManager.GameSceneName);
			WaitAndDriveTo(19.5f);
			List<string> opened = new List<string>();
			// Hooked after the round ends, so only the windows opened by the button are recorded.
			MenuManager.Instance.MenuOpen += m => opened.Add(m.name);
			string printed = Printed(() => Press("NextLevelButton"));
			Assert.Contains("Loading", opened);
			Assert.DoesNotContain("no menu named", printed);
		}

		[Fact]
		public void RunningOutOfTimeFailsTheRoundWithoutStarsOrUnlock()
		{
			Load(UnitySceneManager.GameSceneName);
			// Stopping at z 5 leaves the round running, short of the place.
			WaitAndDriveTo(5f);
			Assert.Equal(GameState.Playing, GameManager.Instance.GameState);

			// 61 seconds runs past level1's 60-second limit.
			Host.RunSeconds(61f);

			Assert.Equal(GameResult.Failed, GameManager.Instance.GameResult);
			Assert.Equal(0, GameManager.Instance.Score.StarCount);
			Assert.Equal("FAILED", GameObject.Find("Result").GetComponent<exSpriteFont>().text);
			// After a failure slot 1 (level2) stays locked.
			Assert.Equal(LevelState.Locked, LevelScoreDataManager.Instance.LoadModeScores(GameMode.Career, GameDifficulty.Normal, VehicleType.Car)[1].LevelState);
		}

		[Fact]
		public void PauseStopsTheClockAndTheCountdownResumesIt()
		{
			Load(UnitySceneManager.GameSceneName);
			WaitAndDriveTo(5f);
			GameManager game = GameManager.Instance;
			// While paused the clock holds: a second later ElapsedTime equals the value read here.
			game.PauseLevel(true);
			float elapsed = game.ElapsedTime;
			Host.RunSeconds(1f);
			Assert.True(game.IsPaused);
			Assert.Equal(elapsed, game.ElapsedTime);

			bool canceled = false;
			MessageManager.Instance.CountdownCanceled += () => canceled = true;
			// A countdown stopped after two frames raises CountdownCanceled.
			MessageManager.Instance.PlayCountDown();
			Host.RunFrames(2);
			MessageManager.Instance.StopCountDown();
			Assert.True(canceled);

			// The finished handler is what ends the pause here. The countdown is still running
			// after 1 second and has finished by 3.5, when the clock has moved on.
			MessageManager.Instance.CountdownFinished += () => game.PauseLevel(false);
			MessageManager.Instance.PlayCountDown();
			Host.RunSeconds(1f);
			Assert.True(MessageManager.Instance.CountDownRunning);
			Host.RunSeconds(2.5f);
			Assert.False(game.IsPaused);
			Assert.True(game.ElapsedTime > elapsed);
		}

		[Fact]
		public void RestartPutsTheVehicleBackAndClearsTheClock()
		{
			Load(UnitySceneManager.GameSceneName);
			WaitAndDriveTo(8f);
			bool restarted = false;
			GameManager.Instance.GameRestart += () => restarted = true;

			// Restart is called from the middle of a round, at z 8. It raises GameRestart and
			// returns the state, the clock and the vehicle to their start values.
			GameManager.Instance.RestartLevel();

			Assert.True(restarted);
			Assert.Equal(GameState.WaitingForPlayer, GameManager.Instance.GameState);
			Assert.Equal(0f, GameManager.Instance.ElapsedTime);
			Assert.Equal(Vector3.zero, GameManager.Instance.Vehicle.transform.position);
		}

		[Fact]
		public void TheEndWindowsUnlockWindowSellsAllLevelsForCoinsAndThenLoadsTheNextLevel()
		{
			Load(UnitySceneManager.MenuSceneName);
			// The comment below counts these four taps as 400 coins, so each tap adds 100.
			for (int i = 0; i < 4; i++) Tap("AddCurrencyButton");
			Tap("level1");
			Host.RunFrames(2);
			WaitAndDriveTo(5f);
			// The round fails on time, which opens the end window with its UnlockLevelButton.
			Host.RunSeconds(61f);
			Tap("UnlockLevelButton");
			// The twenty frames after each tap let the unlock window and then the buy window open.
			Host.RunFrames(20);
			Tap("UnlockBuyButton");
			Host.RunFrames(20);
			// The price shown is 500, more than the 400 held.
			Assert.Equal("500", GameObject.Find("CurrencyIAPPrice").GetComponent<exSpriteFont>().text);

			// 400 coins buy nothing: the round stays.
			Tap("CurrencyBuyButton");
			Host.RunFrames(30);
			// The level name still reads 1, so the round stayed.
			Assert.Equal("1", GameObject.Find("LevelName").GetComponent<exSpriteFont>().text);

			// With the count set to 500, the same button buys and moves on to level 2. Slot 2
			// (level3) is unlocked too, so all levels were sold.
			IAP.StoreManager.Instance.SetCurrencyCount(500);
			Tap("CurrencyBuyButton");
			Host.RunFrames(30);
			Assert.Equal("2", GameObject.Find("LevelName").GetComponent<exSpriteFont>().text);
			Assert.Equal(LevelState.Unlocked, LevelScoreDataManager.Instance.LoadModeScores(GameMode.Career, GameDifficulty.Normal, VehicleType.Car)[2].LevelState);
		}

		[Fact]
		public void TheStorySkipButtonShowsOnlyWhileAStoryLinePlays()
		{
			Load(UnitySceneManager.GameSceneName);
			// Career level1 plays no story, so there is no skip button.
			Assert.Null(GameObject.Find("StorySkipButton"));

			GameSettings.Instance.levelSettings.GameMode = GameMode.Sandbox;
			GameSettings.Instance.levelSettings.LevelName = "level2";
			// Sandbox level2 is a story level. Its mission window comes first, and the skip button
			// appears only once that window is closed.
			Load(UnitySceneManager.GameSceneName);
			Assert.Null(GameObject.Find("StorySkipButton"));
			Tap("MissionCloseButton");
			Assert.NotNull(GameObject.Find("StorySkipButton"));
			Tap("StorySkipButton");
			Assert.Null(GameObject.Find("StorySkipButton"));

			// The closing line shows it again until the line ends.
			GameManager.Instance.StartGame();
			GameManager.Instance.EndGame(GameResult.Finished);
			Assert.NotNull(GameObject.Find("StorySkipButton"));
			// The closing line keeps the button until 3.5 seconds have run.
			Host.RunSeconds(3.5f);
			Assert.Null(GameObject.Find("StorySkipButton"));
		}

		[Fact]
		public void NextLevelNamesRunOnIntoTheNextModeAndEndAfterTheLast()
		{
			Load(UnitySceneManager.GameSceneName);
			GameMode mode = GameMode.Career;
			// The index is zero-based and the mode is passed by ref. From Career 0 the next is
			// level2. From Career 2, the last Career level, it runs on to Sandbox level1 and sets
			// mode to Sandbox. After Sandbox 1, the last, it returns null.
			Assert.Equal("level2", GameManager.Instance.GetNextLevelName(ref mode, 0));
			Assert.Equal("level1", GameManager.Instance.GetNextLevelName(ref mode, 2));
			Assert.Equal(GameMode.Sandbox, mode);
			Assert.Null(GameManager.Instance.GetNextLevelName(ref mode, 1));
		}

		[Fact]
		public void UnlockAllLevelsOpensEveryLevelAndAnnouncesIt()
		{
			int reloads = 0;
			// UnlockAllLevels raises ScoreReloadHandler at least once. Afterwards every Sandbox,
			// Kids, Car slot reads Unlocked.
			LevelScoreDataManager.Instance.ScoreReloadHandler += () => reloads++;
			LevelScoreDataManager.Instance.UnlockAllLevels();
			Assert.True(reloads > 0);
			Assert.All(LevelScoreDataManager.Instance.LoadModeScores(GameMode.Sandbox, GameDifficulty.Kids, VehicleType.Car), s => Assert.Equal(LevelState.Unlocked, s.LevelState));
		}

		[Fact]
		public void ScoreRulesKeepOneEntryPerLevelSlotAndTheSlotsKey()
		{
			// A null ScoresData gives an empty list.
			Assert.Empty(ScoreRules.ExtractScores(VehicleType.Car, null));
			ScoresData scores = new ScoresData();
			LevelScoreData kept = new LevelScoreData { StarCount = 2 };
			// Slot 0 holds an entry only under VehicleType.Unknown, and slot 1 holds none.
			// Extraction for Car returns that same Unknown object for slot 0 and a new zero-star
			// entry for slot 1.
			scores.ModeScores.Add(new Dictionary<VehicleType, LevelScoreData> { { VehicleType.Unknown, kept } });
			scores.ModeScores.Add(new Dictionary<VehicleType, LevelScoreData>());

			List<LevelScoreData> extracted = ScoreRules.ExtractScores(VehicleType.Car, scores);
			Assert.Same(kept, extracted[0]);
			Assert.Equal(0, extracted[1].StarCount);

			LevelScoreData better = new LevelScoreData { StarCount = 3 };
			// Applying writes each slot back under the key it already uses. Slot 0 keeps Unknown
			// and gets the better entry; the empty slot 1 gains a Car key.
			ScoreRules.ApplyScores(VehicleType.Car, new List<LevelScoreData> { better, extracted[1] }, ref scores);
			Assert.Same(better, scores.ModeScores[0][VehicleType.Unknown]);
			Assert.True(scores.ModeScores[1].ContainsKey(VehicleType.Car));
			// Every VehicleType value counts as a vehicle for level unlocks.
			Assert.Equal(Enum.GetValues(typeof(VehicleType)).Length, ScoreRules.GetVehiclesForLevelUnlock(VehicleType.Car).Length);
		}

		[Fact]
		public void StarsFollowTheTimeAgainstTheLimit()
		{
			// Against a 60-second limit, 30 s gives 3 stars, 45 s gives 2 and 59 s gives 1. An
			// unfinished round gets 0 stars however short its time.
			Assert.Equal(3, new TimeScore(true, 30f, 60f).StarCount);
			Assert.Equal(2, new TimeScore(true, 45f, 60f).StarCount);
			Assert.Equal(1, new TimeScore(true, 59f, 60f).StarCount);
			Assert.Equal(0, new TimeScore(false, 10f, 60f).StarCount);
			// Three stars at 30 s of 60 give a final score of 600, written here as 3 × 100 + 300.
			Assert.Equal(3 * 100 + 300, new TimeScore(true, 30f, 60f).finalScore);
			// A zero limit still gives a finished round one star.
			Assert.Equal(1, new TimeScore(true, 50f, 0f).StarCount);
			// 75.5 seconds formats as minutes, two-digit seconds and two decimals: 1:15.50.
			Assert.Equal("1:15.50", TextUtils.TimeFormater(75.5f));
		}
	}
}
