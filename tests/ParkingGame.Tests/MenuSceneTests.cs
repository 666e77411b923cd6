/*
 * Exercises the menu scene through the test host: menu switching and popups, the steering, music
 * and sensitivity options, the choice signs and mission counts, the garage list, and the wrapping
 * of the status text. The constructor clears the garage-config and game-settings singletons by
 * reflection, registers the scenes and loads the menu for one frame. Dispose clears the singletons
 * again, so each test starts from settings rebuilt from scratch.
 */
using System.IO;
using System.Reflection;
using Garage;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using ParkingGame.UI;
using PluginAgents;
using Settings;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>The menu scene's windows, options, motion, dimming, choice displays and garage list, through the start.</summary>
	public class MenuSceneTests : HostTest, System.IDisposable
	{
		public MenuSceneTests()
		{
			ForgetProcessState();
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(1);
		}

		public void Dispose()
		{
			ForgetProcessState();
		}

		/// <summary>The garage config and the level settings a new process starts without.</summary>
		static void ForgetProcessState()
		{
			// Sets the private static field named instance to null on each type. If either type
			// has no such field, GetField returns null and this line throws.
			typeof(GarageConfigDataManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			typeof(GameSettings).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		static string Current
		{
			// Returns null when no menu is open; otherwise it returns the open menu's GameObject
			// name, which is what the asserts compare against.
			get { return MenuManager.Instance.CurrentMenu == null ? null : MenuManager.Instance.CurrentMenu.name; }
		}

		static bool Shown(string name)
		{
			// GameObject.Find returns only active objects, so this is false for an object that
			// exists but is hidden.
			return GameObject.Find(name) != null;
		}

		[Fact]
		public void AVehicleChosenInTheMenusFirstMomentIsKeptWhenTheGarageListSettles()
		{
			// The tap lands on the menu's first frame, before the garage list has settled. The 30
			// frames after it let the list settle, and the choice must survive that.
			Tap("AirplaneButton");
			Host.RunFrames(30);
			Assert.Equal(VehicleType.Airplane, GameSettings.Instance.levelSettings.VehicleType);
		}

		[Fact]
		public void ACraftChosenInTheMenuIsKeptWhenTheMenuSceneIsBuiltAgain()
		{
			Host.RunFrames(30);
			Tap("BoatButton");
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(30);
			Assert.Equal(VehicleType.Boat, GameSettings.Instance.levelSettings.VehicleType);
		}

		[Fact]
		public void ALockedLevelOpensTheUnlockPopupWhoseCoinPurchaseUnlocksAllLevels()
		{
			// Five taps add currency before the locked level is opened. The later coin purchase
			// unlocks every level, which is checked here through level3's OPEN marker.
			for (int i = 0; i < 5; i++) Tap("AddCurrencyButton");
			Tap("level2");
			Assert.Equal("UnlockLevel", Current);
			Assert.Equal(2, UnlockLevel.Instance.LevelNumber);

			Host.RunFrames(20);
			Tap("UnlockBuyButton");
			Assert.Equal("CurrencyIAPMenu", Current);
			Host.RunFrames(20);
			Tap("CurrencyBuyButton");
			Host.RunFrames(30);
			Assert.True(GameObject.Find("level3").transform.Find("OPEN").gameObject.activeSelf);
		}

		[Fact]
		public void TheUnlockPopupClosesOnItsTimerButNotWhileTheAppIsPaused()
		{
			Tap("level2");
			Host.RunFrames(20);
			// While the app is paused, 6 seconds of play leave the popup open. After resuming, 5.5
			// more seconds are expected to close it.
			Host.ApplicationPause(true);
			Host.RunSeconds(6f);
			Assert.Equal("UnlockLevel", Current);
			Host.ApplicationPause(false);
			Host.RunSeconds(5.5f);
			Assert.Equal("main", Current);
		}

		[Fact]
		public void APopupScalesInUnderTheDimmerAndItsButtonIgnoresASecondPressWithinItsTween()
		{
			Tap("level2");
			Assert.True(MenuManager.Instance.CurrentMenu.IsAnimating);
			Assert.True(GameObject.Find("UnlockLevel").transform.localScale.x < 1f);
			Host.RunFrames(20);
			Assert.Equal(1f, MenuManager.Instance.CurrentMenu.transform.localScale.x, 3);
			Assert.Equal(0.6f, GameObject.Find("MenuDimmer").GetComponent<MeshFilter>().sharedMesh.colors[0].a, 3);

			Button close = GameObject.Find("UnlockCloseButton").GetComponent<Button>();
			// HandleColliderTouchUp is called directly so each press lands at an exact moment. The
			// first press, after the open tween, closes the popup. The second comes straight after
			// reopening, inside the tween, and is ignored. The third, after 20 frames, closes it
			// again.
			close.HandleColliderTouchUp(null);
			Assert.Equal("main", Current);
			MenuManager.Instance.OpenMenu("UnlockLevel", false);
			close.HandleColliderTouchUp(null);
			Assert.Equal("UnlockLevel", Current);
			Host.RunFrames(20);
			close.HandleColliderTouchUp(null);
			Host.RunFrames(20);
			Assert.Equal("main", Current);
			Assert.Equal(0f, GameObject.Find("MenuDimmer").GetComponent<MeshFilter>().sharedMesh.colors[0].a, 3);
		}

		[Fact]
		public void TheCanceledVideoPopupClosesWithItsButton()
		{
			MenuManager.Instance.OpenMenu("VideoAdCanceledMenu");
			Host.RunFrames(20);
			Tap("VideoAdCanceledOkButton");
			Host.RunFrames(20);
			Assert.Equal("main", Current);
			Assert.False(Shown("VideoAdCanceledMenu"));
		}

		[Fact]
		public void LoadingALevelOpensTheLoadingWindowAndTheMenuUnloadsCleanly()
		{
			var opened = new System.Collections.Generic.List<string>();
			// Records every menu opened while the level loads. It also captures console output so
			// that logged exceptions can be searched for, and the finally block restores the
			// original writer even if loading throws.
			MenuManager.Instance.MenuOpen += m => opened.Add(m.name);
			StringWriter output = new StringWriter();
			TextWriter console = System.Console.Out;
			System.Console.SetOut(output);
			try
			{
				GameObject.Find("level1").GetComponent<LevelButton>().LoadLevel();
				Host.RunFrames(2);
			}
			finally
			{
				System.Console.SetOut(console);
			}
			Assert.Contains("Loading", opened);
			Assert.Equal(UnitySceneManager.GameSceneName, Application.loadedLevelName);
			Assert.DoesNotContain("Exception", output.ToString());
		}

		[Fact]
		public void TheLoadingIndicatorShowsItsSpinnerAndHidesItAfterTheFade()
		{
			LoadingIndicator.ShowActivityView();
			Assert.True(Shown("Spinner"));
			LoadingIndicator.HideActivityView();
			Host.RunFrames(20);
			Assert.False(Shown("Spinner"));
		}

		[Fact]
		public void TheHeaderBackButtonComesInOverAnotherMenuAndGoesBack()
		{
			// The back button rests at x -11 over the main menu and slides to -7.5 once another
			// menu opens. At the same moment the logo is expected to rise above 5.9.
			Assert.Equal(-11f, GameObject.Find("HeaderBackButton").transform.position.x, 3);
			Tap("OptionsButton");
			Host.RunFrames(20);
			Assert.Equal(-7.5f, GameObject.Find("HeaderBackButton").transform.position.x, 3);
			Assert.True(GameObject.Find("Logo").transform.position.y > 5.9f);

			Tap("HeaderBackButton");
			Host.RunFrames(20);
			Assert.Equal("main", Current);
			Assert.Equal(-11f, GameObject.Find("HeaderBackButton").transform.position.x, 3);
		}

		[Fact]
		public void TheSteeringLayoutPickerStepsRoundAndKeepsItsStateInThePrefs()
		{
			Tap("OptionsButton");
			Assert.True(Shown("LayoutButtons"));
			Tap("SteeringNextButton");
			Assert.True(Shown("LayoutTilt"));
			Assert.False(Shown("LayoutButtons"));
			// The steering type is read from the prefs with -1 as the default, so a missing value
			// fails the check. Two steps lead from tilt (2) back to buttons (1).
			Assert.Equal(2, RemotePrefsAgent.GetInt(PrefNamesInt.SteeringType.ToString(), -1));
			Tap("SteeringNextButton");
			Assert.True(Shown("LayoutButtons"));
			Assert.Equal(1, RemotePrefsAgent.GetInt(PrefNamesInt.SteeringType.ToString(), -1));
		}

		[Fact]
		public void TheSteeringTypeAndHandSwitchesSetTheLayoutAndKeepTheirGroupInStep()
		{
			Tap("OptionsButton");
			Assert.True(GameObject.Find("SteeringTypeButtons").GetComponent<SwitchButton>().State);
			// Turning on the tilt switch turns off the buttons switch in its group and sets
			// steering type 2. The hand switches work the same way for left and right.
			Tap("SteeringTypeTilt");
			Assert.False(GameObject.Find("SteeringTypeButtons").GetComponent<SwitchButton>().State);
			Assert.Equal(2, SteeringButtonsControll.Instance.CurrentType);

			Tap("SteeringHandLeft");
			Assert.False(GameObject.Find("SteeringHandRight").GetComponent<SwitchButton>().State);
			Assert.Equal(SteeringHand.Left, SteeringButtonsControll.Instance.CurrentHand);
		}

		[Fact]
		public void TheMusicSwitchShowsTheSavedStateAndTurnsTheMusicSource()
		{
			// The music pref is set to 0 before the reload, so the options page must read it: the
			// switch shows off and the source is muted. One tap then writes 1 and unmutes the
			// source.
			PlayerPrefs.SetFloat(PrefNames.Music.ToString(), 0f);
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(1);
			Tap("OptionsButton");
			Assert.True(Shown("MusicOff"));
			Assert.Equal(0f, AudioManager.Instance.musicSource.volume);
			Tap("MusicSwitch");
			Assert.Equal(1f, PlayerPrefs.GetFloat(PrefNames.Music.ToString(), -1f));
			Assert.True(Shown("MusicOn"));
			Assert.Equal(1f, AudioManager.Instance.musicSource.volume);
		}

		[Fact]
		public void TheTypeSwitchesFollowTheLayoutPickerAndATapOnTheOneOnKeepsItOn()
		{
			Tap("OptionsButton");
			Tap("SteeringNextButton");
			Host.RunFrames(20);
			Assert.True(GameObject.Find("SteeringTypeTilt").GetComponent<SwitchButton>().State);
			Tap("SteeringTypeTilt");
			Assert.True(GameObject.Find("SteeringTypeTilt").GetComponent<SwitchButton>().State);
			Tap("SteeringTypeButtons");
			Assert.True(Shown("LayoutButtons"));
		}

		[Fact]
		public void TheWheelSensitivityBarIsKeptPerSteeringSetupAndTheSliderTextShowsTheBar()
		{
			Tap("OptionsButton");
			Host.RunFrames(20);
			// Began followed by Ended counts as one press. The sensitivity is stored under the
			// pref name plus the vehicle type, reaches 0.6, and the slider text shows it with one
			// decimal.
			Touch("SensitivityUpButton", TouchPhase.Began);
			Touch("SensitivityUpButton", TouchPhase.Ended);
			Assert.Equal(0.6f, PlayerPrefs.GetFloat(PrefNames.SteeringSensitivity + "Car", -1f), 3);
			Assert.Equal("0.6", GameObject.Find("SensitivitySliderText").GetComponent<UnityEngine.UI.Text>().text);
		}

		[Fact]
		public void TheSignsAndMissionCountsFollowTheChoices()
		{
			Assert.False(Shown("SandboxSign"));
			Assert.Equal("0/5 missions starred", GameObject.Find("MissionsAll").GetComponent<exSpriteFont>().text);
			Assert.Equal("0/3 missions started", GameObject.Find("MissionsCurrent").GetComponent<exSpriteFont>().text);
			Host.ClickGui("UNLOCK ALL LEVELS");
			Host.RunFrames(2);
			Tap("SandboxButton");
			Tap("KidsButton");
			Tap("AirplaneButton");
			Assert.True(Shown("SandboxSign"));
			Assert.True(Shown("KidsSign"));
			Assert.True(Shown("VehicleSignAirplane"));
			Assert.False(Shown("VehicleSignCar"));
			Assert.True(Shown("SinglePlayerSign"));
			Assert.True(Shown("Airplane"));
			Assert.False(Shown("Car"));

			Tap("QuickCareerButton");
			Assert.Equal(GameMode.Career, GameSettings.Instance.levelSettings.GameMode);
			Assert.False(Shown("SandboxSign"));
		}

		[Fact]
		public void SignsWhoseChoiceChangesWhileTheirParentIsHiddenFollowItWhenTheParentShowsAgain()
		{
			Host.ClickGui("UNLOCK ALL LEVELS");
			Host.RunFrames(2);
			Tap("SandboxButton");
			GameObject choices = GameObject.Find("ChoicesShown");
			// The choices change while the signs' parent is inactive, including a GameplayType set
			// directly on the settings. When the parent is reactivated, each sign must show the
			// latest values.
			choices.SetActive(false);
			Tap("CareerButton");
			Tap("AirplaneButton");
			GameSettings.Instance.levelSettings.GameplayType = GameplayType.AsyncMultiplayer;
			choices.SetActive(true);
			Assert.False(Shown("SandboxSign"));
			Assert.False(Shown("VehicleSignCar"));
			Assert.True(Shown("VehicleSignAirplane"));
			Assert.False(Shown("SinglePlayerSign"));
		}

		[Fact]
		public void TheRoundSignsFollowTheRoundsVehicleAndMode()
		{
			Tap("level1");
			Assert.True(Shown("CarSign"));
			Assert.True(Shown("TimeLimitSign"));
			Assert.True(Shown("CareerSign"));
		}

		[Fact]
		public void TheGarageArrowsMoveTheListAndTheDotsHiderAndClipFollow()
		{
			Host.RunFrames(20);
			Assert.False(Shown("GaragePrevButton"));
			Tap("GarageNextButton");
			Host.RunFrames(30);
			Assert.Equal(VehicleType.Truck, GameSettings.Instance.levelSettings.VehicleType);
			Assert.False(Shown("GarageNextButton"));
			// After one step the car element moves to the GUIInvisible layer and the truck to GUI.
			// The previous arrow is hidden at the list's start and the next arrow at its end.
			Assert.Equal(LayerMask.NameToLayer("GUIInvisible"), GameObject.Find("CarElement").layer);
			Assert.Equal(LayerMask.NameToLayer("GUI"), GameObject.Find("TruckElement").layer);
			SwitchButton[] dots = GameObject.Find("GarageIndicator").GetComponentsInChildren<SwitchButton>();
			Assert.False(dots[0].State);
			Assert.True(dots[1].State);
			Assert.True(GameObject.Find("GarageVehicleList").GetComponent<ListClipping>().elementMaterials[0].HasProperty("_ClipRect"));
		}

		[Fact]
		public void DraggingTheGarageListAcrossChoosesTheNextVehicle()
		{
			Host.RunFrames(20);
			Start.Program.Drag("GarageVehicleList", -400f, 0f);
			Host.RunFrames(30);
			Assert.Equal(VehicleType.Truck, GameSettings.Instance.levelSettings.VehicleType);
		}

		[Fact]
		public void TheBackdropScalesToTheScreensAspectAndTheShadowTurnsWithThePlatform()
		{
			// The backdrop's x scale of 1.5 is expected at load. After 30 frames the platform has
			// turned, and its shadow must match the platform's yaw.
			Assert.Equal(1.5f, GameObject.Find("GarageBackdrop").GetComponent<exSprite>().scale.x, 3);
			Host.RunFrames(30);
			float platform = GameObject.Find("GaragePlatformParent").transform.localEulerAngles.y;
			Assert.NotEqual(0f, platform, 3);
			Assert.Equal(platform, GameObject.Find("GaragePlatformShadow").transform.localEulerAngles.y, 3);
		}

		[Fact]
		public void AFirstWordWiderThanTheGarageStatusLayoutStartsNoBlankRow()
		{
			exSpriteFontLayout layout = GameObject.Find("GarageStatus").GetComponent<exSpriteFontLayout>();
			// At a width of 20 even the first word does not fit, yet it must stay on the first row
			// instead of following an empty row. Each row ends with its trailing space and then a
			// newline.
			layout.MaxWidth = 20f;
			layout.text = "Truck, colour";
			Assert.Equal(2, layout.Rows);
			Assert.Equal("Truck, \ncolour", layout.text);
		}

		[Fact]
		public void TheGarageStatusWrapsIntoRowsNoWiderThanItsLayout()
		{
			exSpriteFontLayout layout = GameObject.Find("GarageStatus").GetComponent<exSpriteFontLayout>();
			layout.MaxWidth = 100f;
			layout.text = "Truck, colour 0, upgrade 0/2";
			Assert.Equal(4, layout.Rows);
			Assert.Equal("Truck, \ncolour 0, \nupgrade \n0/2", layout.text);
		}
	}
}
