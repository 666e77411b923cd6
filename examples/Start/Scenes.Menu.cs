// The menu scene's own windows, options, motion, dimming and the displays that follow the player's choices.
using System.Collections.Generic;
using IAP;
using ParkingGame.UI;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		const string UnlockLevelMenu = "UnlockLevel";
		const string VideoAdCanceledMenu = "VideoAdCanceledMenu";

		/// <summary>
		/// What lives over the menus and listens to the MenuManager, built before the UI (so it goes before the
		/// menus when the scene unloads): the dimmer (a screen quad whose vertex colours JulesDimmer fades under the
		/// popups; the MenuDimmer readout tells its alpha), the header (BackButtonAndLogoSwitch: the Logo slides away
		/// and the HeaderBackButton in while a menu other than main is open), the UnlockLevel popup's timer (it
		/// presses UnlockCloseButton after POPUP_TIME_LIMIT, 5 s) and the LoadingIndicator.
		/// </summary>
		static void MenuOverlay(Transform root)
		{
			GameObject quad = Make("MenuDimmer", root, new Vector3(0f, 0f, 2f));
			Mesh mesh = new Mesh();
			mesh.vertices = new[] { new Vector3(-9f, -5f, 0f), new Vector3(9f, -5f, 0f), new Vector3(-9f, 5f, 0f), new Vector3(9f, 5f, 0f) };
			mesh.triangles = new[] { 0, 2, 1, 2, 3, 1 };
			quad.AddComponent<MeshFilter>().sharedMesh = mesh;
			quad.AddComponent<MeshRenderer>();
			JulesDimmer dimmer = quad.AddComponent<JulesDimmer>();
			dimmer.animationTime = 0.3f;
			dimmer.defaultColor = new Color(0f, 0f, 0f, 0f);
			dimmer.menus = new List<JulesDimmer.DimHelperClass>();
			foreach (string menu in new[] { UnlockLevelMenu, "Shop", VideoAdCanceledMenu, StarsPurchaseMenuName, "CurrencyIAPMenu" })
			{
				dimmer.menus.Add(new JulesDimmer.DimHelperClass { menuName = menu, dimColor = new Color(0f, 0f, 0f, 0.6f), goToDefaultOnMenuClose = true });
			}
			Readout.Add(quad.transform, "DimmerAlpha", () => "dim alpha " + mesh.colors[0].a.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));

			BackButtonAndLogoSwitch header = Make("Header", root).AddComponent<BackButtonAndLogoSwitch>();
			GameObject logo = Make("Logo", header.transform, new Vector3(-1.5f, 4.5f, 0f));
			logo.AddComponent<exSpriteFont>().text = "PARKING";
			header.logo = MenuMove(logo, new Vector3(-1.5f, 6f, 0f));
			GameObject back = MenuUIButton<Button>(header.transform, "HeaderBackButton", new Vector3(-7.5f, 4.5f, -1f));
			back.AddComponent<MenuBackCommand>();
			back.AddComponent<exSpriteFont>().text = "< Back";
			header.backButton = MenuMove(back, new Vector3(-11f, 4.5f, -1f));

			MenuWindowTimer timer = Make("UnlockLevelTimer", root).AddComponent<MenuWindowTimer>();
			timer.menuWindowName = UnlockLevelMenu;
			timer.roundProgress = timer.gameObject.AddComponent<RoundProgress>();

			GameObject loading = Make("LoadingIndicator", root, new Vector3(0f, 0f, -2f));
			LoadingIndicator indicator = loading.AddComponent<LoadingIndicator>();
			GameObject spinner = Make("Spinner", loading.transform);
			spinner.AddComponent<exSpriteFont>().text = "(busy)";
			indicator.graphicsObjects = new[] { spinner };
			indicator.visibilityAnimation = loading.AddComponent<GameObjectAnimation>();
			indicator.visibilityAnimation.animationData = new[] { new AnimationData { animationType = AnimationData.AnimationType.exSpriteFontAlpha, isUsed = true } };
			GameObjectAnimation spin = spinner.AddComponent<GameObjectAnimation>();
			spin.animationData = new[] { new AnimationData { animationType = AnimationData.AnimationType.Rotate, isUsed = true, rotationTo = new Vector3(0f, 0f, 360f) } };
			indicator.indicatorAnimations = new[] { spin };
		}

		/// <summary>
		/// The windows the game's code opens by name, among the menus (called from MenuUI), and the options' controls:
		/// the UnlockLevel popup a locked level opens (UnlockBuyButton buys all levels, offered for coins in the
		/// CurrencyIAPMenu; UnlockCloseButton), Loading (opened as a level loads) and VideoAdCanceledMenu
		/// (VideoAdCanceledOkButton). The popups scale in and out, and their buttons shrink when pressed (a second press
		/// within 0.3 s is ignored) with the button sound.
		/// </summary>
		static void MenuWindows(Transform menus, GameObject options)
		{
			GameObject unlock = MenuPopup(menus, UnlockLevelMenu, "Unlock level");
			Readout.Add(unlock.transform, "UnlockLevelNumber", () => "level " + UnlockLevel.Instance.LevelNumber);
			GameObject buy = MenuPopupButton<ConditionalButton>(unlock.transform, "UnlockBuyButton", 0f);
			buy.AddComponent<IAPCondition>().itemID = IAPItemID.iap_level_all;
			buy.AddComponent<UnlockAllLevelsCommand>();
			GameObject close = MenuPopupButton<Button>(unlock.transform, "UnlockCloseButton", -1f);
			close.AddComponent<CloseMenuCommand>().menuName = UnlockLevelMenu;
			GameObject.Find("UnlockLevelTimer").GetComponent<MenuWindowTimer>().menuTimeoutButton = close.GetComponent<Button>();

			MenuUIWindow(menus, "Loading", "Loading...");

			GameObject canceled = MenuPopup(menus, VideoAdCanceledMenu, "Video canceled");
			MenuPopupButton<Button>(canceled.transform, "VideoAdCanceledOkButton", -1f).AddComponent<CloseMenuCommand>().menuName = VideoAdCanceledMenu;

			MenuOptions(options.transform);
		}

		/// <summary>
		/// The options window's controls, in front of the rest: the steering layout picker (SteeringPrevButton /
		/// SteeringNextButton step it; LayoutButtons / LayoutTilt show it; its type, 1 buttons, 2 tilt, kept in the SteeringType
		/// pref through the options' SteeringButtonsControll), the steering
		/// type switches SteeringTypeButtons / SteeringTypeTilt and hand switches SteeringHandLeft / SteeringHandRight
		/// (each pair with one on, in step with the picker through the options' SteeringButtonsControll), the MusicSwitch
		/// (the Music pref, 0 or 1, and the music's volume; MusicOn / MusicOff), and the wheel sensitivity bar.
		/// </summary>
		static void MenuOptions(Transform options)
		{
			GameObject steering = Make("SteeringOptions", options, new Vector3(0f, 0f, -1f));
			SteeringButtonsControll steeringControll = steering.AddComponent<SteeringButtonsControll>();
			steering.AddComponent<SteeringOptionsManager>().setups = new[] { new SteeringSetup { setupName = SteeringSetupName.Car } };

			GameObject layout = Make("SteeringLayout", steering.transform, new Vector3(0f, 1.2f, 0f));
			EnablingStateControll layoutStates = layout.AddComponent<EnablingStateControll>();
			layoutStates.states = new[] { MenuText(layout.transform, "LayoutButtons", "Steering: buttons", 0f), MenuText(layout.transform, "LayoutTilt", "Steering: tilt", 0f) };
			steeringControll.layoutPicker = layoutStates;
			ChangeSteeringLayoutButtonCommand previous = MenuSmallButton<Button>(layout.transform, "SteeringPrevButton", -2.6f, "<").AddComponent<ChangeSteeringLayoutButtonCommand>();
			previous.steeringControll = layoutStates;
			previous.direction = ChangeSteeringLayoutButtonCommand.ChangeDirection.Decrease;
			ChangeSteeringLayoutButtonCommand next = MenuSmallButton<Button>(layout.transform, "SteeringNextButton", 2.6f, ">").AddComponent<ChangeSteeringLayoutButtonCommand>();
			next.steeringControll = layoutStates;
			next.direction = ChangeSteeringLayoutButtonCommand.ChangeDirection.Increase;

			Transform switches = Make("SteeringSwitches", steering.transform, new Vector3(0f, -0.9f, 0f)).transform;
			SetSteeringLayoutTypeCommand typeButtons = MenuSwitch(switches, "SteeringTypeButtons", -3.6f).AddComponent<SetSteeringLayoutTypeCommand>();
			typeButtons.typeValue = (int)SteeringType.buttons + 1;
			SetSteeringLayoutTypeCommand typeTilt = MenuSwitch(switches, "SteeringTypeTilt", -1.2f).AddComponent<SetSteeringLayoutTypeCommand>();
			typeTilt.typeValue = (int)SteeringType.tilt + 1;
			SetSteeringLayoutHandCommand handLeft = MenuSwitch(switches, "SteeringHandLeft", 1.2f).AddComponent<SetSteeringLayoutHandCommand>();
			handLeft.handValue = SteeringHand.Left;
			SetSteeringLayoutHandCommand handRight = MenuSwitch(switches, "SteeringHandRight", 3.6f).AddComponent<SetSteeringLayoutHandCommand>();
			handRight.handValue = SteeringHand.Right;
			// Each pair keeps one switch on.
			switches.gameObject.AddComponent<SwitchButtonGroup>().buttons = new[] { typeButtons.GetComponent<SwitchButton>(), typeTilt.GetComponent<SwitchButton>() };
			switches.gameObject.AddComponent<SwitchButtonGroup>().buttons = new[] { handLeft.GetComponent<SwitchButton>(), handRight.GetComponent<SwitchButton>() };

			GameObject music = MenuSmallButton<SwitchButton>(steering.transform, "MusicSwitch", 3.6f, "Music");
			music.transform.localPosition = new Vector3(3.6f, 0.4f, 0f);
			music.GetComponent<SwitchButton>().defaultState = true;
			music.AddComponent<FloatPrefSwitchButtonCommand>().pref = PrefNames.Music;
			SwitchButton musicShown = music.GetComponent<SwitchButton>();
			musicShown.stateOn = MenuText(music.transform, "MusicOn", "Music: ON", -0.4f);
			musicShown.stateOff = MenuText(music.transform, "MusicOff", "Music: OFF", -0.4f);

			SensitivityBar(steering.transform, -2.2f);
		}

		/// <summary>
		/// The wheel sensitivity bar at y of its parent: segments Sensitivity1…, stepped by SensitivityDownButton /
		/// SensitivityUpButton, kept per steering setup and handed to PlayerInput (WheelSensitivitySlider), and the
		/// bar's value in SensitivitySliderText.
		/// </summary>
		static void SensitivityBar(Transform parent, float y)
		{
			GameObject sensitivity = Make("SensitivityBar", parent, new Vector3(-1f, y, 0f));
			ElementsBar bar = sensitivity.AddComponent<ElementsBar>();
			// Ten segments, so the sensitivity the game starts with (0.5, a neutral steering) lies on one.
			bar.elements = new GameObject[10];
			for (int i = 0; i < bar.elements.Length; i++)
			{
				bar.elements[i] = MenuText(sensitivity.transform, "Sensitivity" + (i + 1), "=", 0f);
				bar.elements[i].transform.localPosition = new Vector3(0.25f * i, 0f, 0f);
			}
			sensitivity.AddComponent<ElementsBarSlider>().buttons = new[]
			{
				MenuSmallButton<Button>(parent, "SensitivityUpButton", 3f, "+").GetComponent<Button>(),
				MenuSmallButton<Button>(parent, "SensitivityDownButton", -3f, "-").GetComponent<Button>()
			};
			foreach (Button b in sensitivity.GetComponent<ElementsBarSlider>().buttons) b.transform.localPosition += new Vector3(0f, y, 0f);
			sensitivity.AddComponent<WheelSensitivitySlider>().pref = PrefNames.SteeringSensitivity;

			GameObject sliderText = Make("SensitivitySliderText", sensitivity.transform, new Vector3(1f, -0.7f, 0f));
			sliderText.AddComponent<UnityEngine.UI.Text>();
			sliderText.AddComponent<SliderText>();
		}

		/// <summary>
		/// What shows with the player's choices, above the choices: signs for Sandbox mode, Kids difficulty, each
		/// vehicle and single play; MissionsAll (starred / all missions of every mode) and MissionsCurrent (started /
		/// all of the chosen mode, difficulty and vehicle, with the vehicle's image); and QuickCareerButton, which
		/// sets Career and asks the publisher's plugin to launch the game at once.
		/// </summary>
		static void MenuChoicesShown(Transform root)
		{
			MenuText(root, "SandboxSign", "Sandbox mode", 4.7f).AddComponent<ShowElementWithMode>().gameModeActive = GameMode.Sandbox;
			ShowElementWithDifficulty kids = MenuText(root, "KidsSign", "Kids difficulty", 4.4f).AddComponent<ShowElementWithDifficulty>();
			kids.difficultiesActive = new[] { GameDifficulty.Kids };
			kids.stateWithDifficulty = true;
			foreach (VehicleType vehicle in new[] { VehicleType.Car, VehicleType.Truck, VehicleType.Airplane, VehicleType.Boat, VehicleType.Spaceship })
			{
				MenuText(root, "VehicleSign" + vehicle, "Vehicle: " + vehicle, 4.1f).AddComponent<ShowElementWithVehicle>().gameModeActive = vehicle;
			}
			MenuText(root, "SinglePlayerSign", "Single player", 3.8f).AddComponent<ShowElementWithGameplayType>().gameplayTypeEnabled = GameplayType.SinglePlayer;

			MissionCountForAllGameModes all = MenuText(root, "MissionsAll", string.Empty, 3.5f).AddComponent<MissionCountForAllGameModes>();
			all.title = all.GetComponent<exSpriteFont>();
			all.titleAppendix = " missions starred";
			MissionCountForCurrentGameMode current = MenuText(root, "MissionsCurrent", string.Empty, 3.2f).AddComponent<MissionCountForCurrentGameMode>();
			current.title = current.GetComponent<exSpriteFont>();
			current.titleAppendix = " missions started";
			current.imagesParent = Make("MissionImages", current.transform).transform;
			foreach (VehicleType vehicle in new[] { VehicleType.Car, VehicleType.Truck, VehicleType.Airplane, VehicleType.Boat, VehicleType.Spaceship })
			{
				MenuText(current.imagesParent, vehicle.ToString(), vehicle + " image", 0f);
			}

			FlowButton(root, "QuickCareerButton", 4.4f, 3.2f).AddComponent<SetGameModeAndTryStartGameCommand>().gameMode = GameMode.Career;
		}

		/// <summary>
		/// Round signs in the game scene, where the mode and vehicle are fixed for the round: CarSign (only for the car
		/// and truck), TimeLimitSign (hidden in Sandbox) and CareerSign (disabled in Sandbox).
		/// </summary>
		static void GameChoicesShown(Transform root)
		{
			EnableObjectForVehicle car = MenuText(root, "CarSign", "Car controls", -4.6f).AddComponent<EnableObjectForVehicle>();
			car.vehicles = new[] { VehicleType.Car, VehicleType.Truck };
			MenuText(root, "TimeLimitSign", "Time limit", -4.3f).AddComponent<ToggleObjectInSandboxMode>().ActiveInSandbox = false;
			MenuText(root, "CareerSign", "Career round", -4f).AddComponent<DisableObjectInMode>().gameMode = new[] { GameMode.Sandbox };
		}

		/// <summary>A popup window: it scales in when opened and out when closed.</summary>
		static GameObject MenuPopup(Transform menus, string name, string title)
		{
			GameObject window = MenuUIWindow(menus, name, title);
			GameObjectAnimation open = window.AddComponent<GameObjectAnimation>();
			open.animationData = new[] { new AnimationData { animationType = AnimationData.AnimationType.Scale, isUsed = true, scaleFromType = AnimationData.ScaleType.LocalScale, scaleFrom = new Vector3(0.5f, 0.5f, 1f), scaleToType = AnimationData.ScaleType.CurrentScale } };
			window.GetComponent<MenuWindow>().openAnimation = open;
			return window;
		}

		/// <summary>A popup's button in front of the menu: it shrinks while pressed and plays the button sound.</summary>
		static GameObject MenuPopupButton<T>(Transform popup, string name, float y) where T : Button
		{
			GameObject go = MenuUIButton<T>(popup, name, new Vector3(0f, y, -1f));
			go.AddComponent<exSpriteFont>().text = name.Replace("Button", string.Empty);
			T button = go.GetComponent<T>();
			button.buttonAnimationType = Button.ButtonAnimationType.TweenAnimation;
			button.gameObjectAnimation = go.AddComponent<GameObjectAnimation>();
			button.gameObjectAnimation.animationData = new[] { new AnimationData { animationType = AnimationData.AnimationType.Scale, isUsed = true, scaleFromType = AnimationData.ScaleType.CurrentScale, scaleToType = AnimationData.ScaleType.RelativeScale, scaleTo = new Vector3(0.9f, 0.9f, 1f) } };
			go.AddComponent<ButtonSound>().sound = Sound.Button;
			return go;
		}

		/// <summary>A move from a place off to the object's own place (played forward it comes in).</summary>
		static GameObjectAnimation MenuMove(GameObject go, Vector3 from)
		{
			GameObjectAnimation move = go.AddComponent<GameObjectAnimation>();
			move.animationData = new[] { new AnimationData { animationType = AnimationData.AnimationType.Move, isUsed = true, positionFromType = AnimationData.PositionType.LocalPosition, positionFrom = from, positionToType = AnimationData.PositionType.CurrentPosition } };
			return move;
		}

		/// <summary>A small labelled button at x of its parent.</summary>
		static GameObject MenuSmallButton<T>(Transform parent, string name, float x, string label) where T : Button
		{
			GameObject button = MenuUIButton<T>(parent, name, new Vector3(x, 0f, 0f));
			button.GetComponent<BoxCollider>().size = new Vector3(1.4f, 0.5f, 0.1f);
			button.AddComponent<exSpriteFont>().text = label;
			return button;
		}

		/// <summary>A switch with ON / OFF texts (NAMEOn / NAMEOff) at x of its parent.</summary>
		static GameObject MenuSwitch(Transform parent, string name, float x)
		{
			GameObject button = MenuUIButton<SwitchButton>(parent, name, new Vector3(x, 0f, 0f));
			button.GetComponent<BoxCollider>().size = new Vector3(2.2f, 0.5f, 0.1f);
			SwitchButton switchButton = button.GetComponent<SwitchButton>();
			switchButton.stateOn = MenuText(button.transform, name + "On", name.Replace("Steering", string.Empty) + ": ON", 0f);
			switchButton.stateOff = MenuText(button.transform, name + "Off", name.Replace("Steering", string.Empty) + ": OFF", 0f);
			return button;
		}

		static GameObject MenuText(Transform parent, string name, string text, float y)
		{
			GameObject go = Make(name, parent, new Vector3(0f, y, 0f));
			go.AddComponent<exSpriteFont>().text = text;
			return go;
		}
	}
}
