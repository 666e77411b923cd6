/*
 * Plays the game scene as a player reaches it. Round tests go through the menu: optionally tap a
 * vehicle element, tap level1, then let Play pass the start lights and move the car so the round
 * is in Playing. From there they pause, fail, park or crash. Asserts read the HUD's exSpriteFont
 * texts, MenuManager's current window and the game's singletons. FailLevel1After follows the same
 * path for tests that need store buttons tapped in the menu before a round that runs out of time.
 */
using IAP;
using ParkingGame.Gameplay;
using ParkingGame.Scoring;
using ParkingGame.VehicleDamage;
using Settings;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>
	/// The game scene as the start builds it, reached from the menu's level list: the pause and options windows, the
	/// round's HUD, the end window and the car's damage and effects.
	/// </summary>
	public class GameSceneTests : HostTest
	{
		static void PlayLevel1(string vehicleElement = "CarElement")
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunSeconds(0.5f);
			// The vehicle element is tapped before the level so the round loads with that vehicle;
			// the truck test depends on this order.
			Tap(vehicleElement);
			Tap("level1");
			Host.RunFrames(2);
		}

		static string Text(string name)
		{
			return GameObject.Find(name).GetComponent<exSpriteFont>().text;
		}

		static void Play()
		{
			Host.RunSeconds(4.5f);
			// Fifteen frames of throttle after the 4.5-second wait get the car moving. The assert
			// then checks that the round has left WaitingForPlayer for Playing.
			Host.SetAxis("Vertical", 1f);
			Host.RunFrames(15);
			Host.SetAxis("Vertical", 0f);
			Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
		}

		[Fact]
		public void ThePauseButtonStopsTheRoundAndResumingCountsDownFirst()
		{
			PlayLevel1();
			Play();
			Tap("PauseButton");
			float elapsed = GameManager.Instance.ElapsedTime;
			Host.RunSeconds(1f);
			Assert.True(GameManager.Instance.IsPaused);
			Assert.Equal(elapsed, GameManager.Instance.ElapsedTime);

			Tap("ResumeButton");
			// Resuming first shows a 3 and keeps the game paused. It runs again only once the 3.1
			// seconds are up.
			Assert.Equal("3", Text("ResumeCountDown"));
			Assert.True(GameManager.Instance.IsPaused);
			Host.RunSeconds(3.1f);
			Assert.False(GameManager.Instance.IsPaused);
			Assert.True(GameManager.Instance.ElapsedTime > elapsed);
		}

		[Fact]
		public void GoingToTheBackgroundOpensThePauseMenuAndTheFirstOptionsOpenPausesToo()
		{
			PlayLevel1();
			Play();
			// Sending the application to the background opens PauseMenu within one frame.
			Host.ApplicationPause(true);
			Host.RunFrames(1);
			Assert.Equal("PauseMenu", MenuManager.Instance.CurrentMenu.name);
			Assert.True(GameManager.Instance.IsPaused);
			Host.ApplicationPause(false);
			Tap("ResumeButton");
			Host.RunSeconds(3.1f);
			Assert.False(GameManager.Instance.IsPaused);

			// Options during a round pause it too. The gearbox switch stores 1 under
			// ManualGearBox, and Back resumes after the same countdown.
			Tap("OptionsButton");
			Assert.True(GameManager.Instance.IsPaused);
			Tap("GearboxSwitch");
			Assert.Equal(1, PlayerPrefs.GetInt(PrefNamesInt.ManualGearBox.ToString()));
			Tap("BackButton");
			Host.RunSeconds(3.1f);
			Assert.False(GameManager.Instance.IsPaused);
		}

		[Fact]
		public void TheManualGearboxSwitchedOnInTheMenuReachesTheGearbox()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(2);
			Tap("OptionsButton");
			Tap("GearboxSwitch");
			Tap("BackButton");
			Tap("level1");
			Host.RunFrames(2);
			Drivetrain drivetrain = ((Car)GameManager.Instance.Vehicle).Drivetrain;
			// The switch set in the menu reaches the car's Drivetrain: not automatic, no
			// auto-reverse, and the D gear indicator is shown.
			Assert.False(drivetrain.automatic);
			Assert.False(drivetrain.autoReverse);
			Assert.True(GameObject.Find("GearD").activeSelf);
		}

		[Fact]
		public void TheHudShowsTheLevelTheStarBarTheParkingPlaceAndTheLever()
		{
			PlayLevel1();
			Assert.Equal("1", Text("LevelName"));
			Transform outline = GameObject.Find("CabinLeft").transform;
			// For the car the place outline stands at z 20 and is 4.2 long; the truck test below
			// expects 7.
			Assert.Equal(20f, outline.position.z, 1);
			Assert.Equal(4.2f, outline.localScale.z, 1);
			Vector3 arrow = GameObject.Find("Placement").GetComponent<VehiclePlacement>().pointerArrow.transform.position;
			Host.RunFrames(10);
			// The pointer arrow moves by itself within ten frames.
			Assert.NotEqual(arrow, GameObject.Find("Placement").GetComponent<VehiclePlacement>().pointerArrow.transform.position);

			Play();
			Host.RunSeconds(2f);
			Transform bar = GameObject.Find("StarBar").transform.Find("Bar");
			// Two seconds into a 60-second round the star bar is below full but not under half.
			// BarEnd's x scale is the inverse of Bar's to three places, so 0.8 pairs with 1.25.
			Assert.InRange(bar.localScale.x, 0.5f, 0.99f);
			Assert.Equal(1f / bar.localScale.x, bar.Find("BarEnd").localScale.x, 3);

			GameManager.Instance.Vehicle.transform.position = new Vector3(10f, 0f, 0f);
			Host.RunFrames(2);
			// With the car moved to x 10, the parking arrow turns past 180 degrees.
			Assert.True(GameObject.Find("ParkingArrow").transform.Find("Arrow").localEulerAngles.z > 180f);

			Start.Program.Drag("ThrottleLever", 0f, 80f, 20);
			Assert.True(GameObject.Find("ThrottleLever").GetComponent<AnalogBarController>().value > 0.7f);
		}

		[Fact]
		public void TheCornerGroupsPlaceThemselvesAndPassATouchToTheControlUnderIt()
		{
			PlayLevel1();
			Transform pedals = GameObject.Find("PedalGroup").transform;
			// The pedal's own collider is off, yet a touch at its screen point still sets the
			// throttle, so the touch reaches it through its corner group.
			Assert.False(GameObject.Find("ThrottlePedal").GetComponent<BoxCollider>().enabled);
			Host.Touch(0, ScreenPoint("ThrottlePedal"), TouchPhase.Began);
			Host.RunFrames(2);
			Assert.True(PlayerInput.Instance.Throttle > 0f);
			Host.Touch(0, ScreenPoint("ThrottlePedal"), TouchPhase.Ended);
			Host.RunFrames(2);
			Assert.Equal(0f, PlayerInput.Instance.Throttle);

			Touch("SteerLeftButton", TouchPhase.Began);
			Assert.True(PlayerInput.Instance.Steer < 0f);
			Touch("SteerLeftButton", TouchPhase.Ended);
			// After the touches the pedal group stands at x 7.25, the place it set for itself.
			Assert.Equal(7.25f, pedals.position.x, 2);
		}

		[Fact]
		public void ParkingOpensTheEndWindowWithTheStarsTimePointsAndTheReward()
		{
			PlayLevel1();
			Host.RunSeconds(4.5f);
			DriveTo(19.5f);
			IScore score = GameManager.Instance.Score;
			Assert.Equal("GameEnd", MenuManager.Instance.CurrentMenu.name);
			Assert.Equal("PARKED!", Text("Result"));
			Assert.Equal(score.StarCount + "/3", Text("StarCount"));
			Assert.Equal(TextUtils.TimeFormater(score.ScoredTime), Text("ResultTime"));
			Assert.Equal(score.finalScore.ToString(), Text("ResultScore"));
			// level1 driven straight to 19.5 earns all 3 stars, and the reward leaves 9 coins.
			Assert.Equal(3, score.StarCount);
			Assert.Equal(9, StoreManager.Instance.CurrencyCount);
			Assert.True(GameObject.Find("NextLevelButton") != null);
			Assert.Null(GameObject.Find("SkipButton"));
		}

		[Fact]
		public void AFailedRoundOffersToSkipOrUnlockTheLockedNextLevel()
		{
			PlayLevel1();
			Play();
			Host.RunSeconds(61f);
			Assert.Equal("FAILED", Text("Result"));
			// level2 is still locked after the failure, so there is no NextLevelButton.
			Assert.Null(GameObject.Find("NextLevelButton"));

			Tap("UnlockLevelButton");
			Assert.Equal(2, UnlockLevel.Instance.LevelNumber);
			Tap("UnlockBackButton");
			Tap("SkipButton");
			Tap("SkipAdButton");
			// With no video ad available, the ad skip opens VideoAdNotAvailableMenu.
			Assert.Equal("VideoAdNotAvailableMenu", MenuManager.Instance.CurrentMenu.name);
			Tap("VideoAdOkButton");

			StoreManager.Instance.SetCurrencyCount(100);
			// The coin purchase waits a frame on the coroutine host, which an earlier test's reset may have destroyed.
			typeof(MonoBehaviourSingleton<CoroutineHost>).GetField("wasInitialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
			Tap("UnlockNextButton");
			Host.RunFrames(3);
			LevelSelection loaded = GameSettings.Instance.loadedLevelSettings;
			Assert.NotEqual(LevelState.Locked, LevelScoreDataManager.Instance.LoadModeScores(loaded.GameMode, loaded.GameDifficulty, loaded.VehicleType)[1].LevelState);
			// The coin unlock of level2 takes 100 coins down to 50, and slot 1 is no longer
			// locked.
			Assert.Equal(50, StoreManager.Instance.CurrencyCount);
		}

		/// <summary>Taps the named store buttons in the menu (a short wait after each), then fails level1 on time.</summary>
		static void FailLevel1After(params string[] storeButtons)
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			foreach (string button in storeButtons)
			{
				Host.RunSeconds(0.5f);
				Tap(button);
			}
			Tap("level1");
			Host.RunFrames(2);
			Play();
			Host.RunSeconds(61f);
			Assert.Equal("FAILED", Text("Result"));
		}

		[Fact]
		public void TheEndWindowOfAFailedRoundShowsTheCoinsHeld()
		{
			FailLevel1After("AddCurrencyButton");
			// The single AddCurrencyButton tap made in the menu accounts for the 100 shown.
			Assert.Equal("Coins: 100", Text("Currency"));
		}

		[Fact]
		public void AfterASkipTheEndWindowOffersTheNextLevel()
		{
			FailLevel1After("AddCurrencyButton", "SkipLevelButton");
			Tap("SkipButton");
			Host.RunSeconds(0.5f);
			// The skip bought in the menu is used from the end window, which then swaps SkipButton
			// for NextLevelButton.
			Tap("SkipIAPButton");
			Host.RunFrames(5);
			Assert.NotNull(GameObject.Find("NextLevelButton"));
			Assert.Null(GameObject.Find("SkipButton"));
		}

		[Fact]
		public void ReversingIntoTheCratesDentsTheCarSparksAndBreaksTheRearBumperOff()
		{
			PlayLevel1();
			Host.RunSeconds(4.5f);
			float idle = GameObject.Find("Exhaust").GetComponent<ParticleSystem>().emissionRate;
			Host.SetKey(KeyCode.DownArrow, true);
			// A hundred frames of reverse with the down arrow raise the exhaust rate above idle
			// and back the car into the crates.
			Host.RunFrames(100);
			Host.SetKey(KeyCode.DownArrow, false);
			Assert.True(GameObject.Find("Exhaust").GetComponent<ParticleSystem>().emissionRate > idle);

			Assert.True(VehicleDamageManager.Instance.Damage.carHitPointsPercent() < 1f);
			Assert.NotNull(GameObject.Find("RearBumper").GetComponent<DetachedPart>());
			Assert.NotEqual(GameManager.Instance.Vehicle.transform, GameObject.Find("RearBumper").transform.parent);
			Assert.True(GameObject.Find("Spark1").GetComponent<ParticleSystem>().isPlaying);
			// The blob shadow sits 10 units above the car's origin.
			Assert.Equal(10f, GameObject.Find("BlobShadow").transform.position.y - GameManager.Instance.Vehicle.transform.position.y, 2);
		}

		[Fact]
		public void TheTruckChosenInTheGarageIsTheVehiclePlaced()
		{
			PlayLevel1("TruckElement");
			// The truck's body weighs 6000, and its place outline is 7 long against the car's 4.2.
			Assert.Equal(6000f, GameManager.Instance.Vehicle.GetComponent<Rigidbody>().mass);
			Assert.Equal(7f, GameObject.Find("CabinLeft").transform.localScale.z, 1);
		}
	}
}
