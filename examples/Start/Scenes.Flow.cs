using ParkingGame.Gameplay;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The menu's choices and level list, left of and below the menus: buttons CareerButton and
		/// SandboxButton (SetGameModeCommand; open once the Career levels are all open or bought, else it offers them), NormalButton and KidsButton (SetGameDifficultyCommand), CarButton and,
		/// below, AirplaneButton, BoatButton and SpaceshipButton (SetVehicleTypeCommand; the craft takes the car's
		/// place), the ModeName text naming the chosen mode, and a LevelListManager that shows one
		/// LevelButton per level of the chosen mode (named after the level: level1, level2...; a state text
		/// LOCKED / OPEN / GOLD, stars, best time and score) that loads the level into the game scene when tapped,
		/// or opens the UnlockLevel menu when locked.
		/// </summary>
		static void MenuFlow(Transform root)
		{
			GameObject choices = Make("Choices", root, new Vector3(-6.5f, 0f, 0f));
			FlowButton(choices.transform, "CareerButton", 2f).AddComponent<SetGameModeCommand>().gameMode = GameMode.Career;
			// Sandbox opens once no Career level is locked or all levels are bought; else the StarsPurchaseMenu offers them.
			GameObject sandbox = FlowButton<ConditionalButton>(choices.transform, "SandboxButton", 1f);
			CarrerOrIAPCondition career = sandbox.AddComponent<CarrerOrIAPCondition>();
			career.itemID = IAP.IAPItemID.iap_level_all;
			career.gameMode = GameMode.Career;
			career.menuPopupName = StarsPurchaseMenuName;
			sandbox.AddComponent<SetGameModeCommand>().gameMode = GameMode.Sandbox;
			FlowButton(choices.transform, "NormalButton", 0f).AddComponent<SetGameDifficultyCommand>().gameDifficulty = GameDifficulty.Normal;
			FlowButton(choices.transform, "KidsButton", -1f).AddComponent<SetGameDifficultyCommand>().gameDifficulty = GameDifficulty.Kids;
			FlowButton(choices.transform, "CarButton", -2f).AddComponent<SetVehicleTypeCommand>().vehicleType = VehicleType.Car;
			// The other crafts below, at the screen's left edge and left of the level list (clear of the options' BackButton).
			FlowButton(choices.transform, "AirplaneButton", -3f, -1.1f).AddComponent<SetVehicleTypeCommand>().vehicleType = VehicleType.Airplane;
			FlowButton(choices.transform, "BoatButton", -3.9f, -1.1f).AddComponent<SetVehicleTypeCommand>().vehicleType = VehicleType.Boat;
			FlowButton(choices.transform, "SpaceshipButton", -3.9f, 1.4f).AddComponent<SetVehicleTypeCommand>().vehicleType = VehicleType.Spaceship;

			GameObject modeName = Make("ModeName", choices.transform, new Vector3(0f, 3f, 0f));
			modeName.AddComponent<exSpriteFont>();
			SetGameModeName setModeName = modeName.AddComponent<SetGameModeName>();
			setModeName.label = modeName.AddComponent<Label>();
			setModeName.displayNames = new[]
			{
				new SetGameModeName.GameModeDisplay { gameMode = GameMode.Career, displayName = "Career" },
				new SetGameModeName.GameModeDisplay { gameMode = GameMode.Sandbox, displayName = "Sandbox" }
			};

			GameObject list = Make("LevelList", root, new Vector3(-3f, -4f, 0f));
			LevelListManager levels = list.AddComponent<LevelListManager>();
			levels.container = list.transform;
			levels.elementTemplate = LevelButtonTemplate(list.transform);

			Make("UnlockLevel", root).AddComponent<UnlockLevel>();
		}

		/// <summary>
		/// What a round needs in the game scene: the round's HUD first (the start lights with the CountDown text,
		/// the TimeLeft bar and the rest of RoundHud, which hear the first level load), then the GameManager (loads
		/// the chosen level from the data, places the vehicle, runs and scores the round), the resume countdown, the
		/// GUI camera holder, and the game's menus (the pause and the options, RoundPause, and Loading, opened as a level
		/// loads; the end window, RoundEnd, comes with their MenuManager, last in the scene, GameMenuManager).
		/// </summary>
		static void GameFlow(Transform root)
		{
			GameObject hud = Make("RoundHud", root, new Vector3(0f, 2.5f, -5f));
			DelayStart delay = Make("StartLights", hud.transform).AddComponent<DelayStart>();
			delay.number = Make("CountDown", delay.transform).AddComponent<exSpriteFont>();
			delay.RedLights = FlowLights(delay.transform, "Red");
			delay.GreenLights = FlowLights(delay.transform, "Green");
			delay.LightFrames = FlowLights(delay.transform, "Frame");
			GameObject timeBar = Make("TimeLeft", hud.transform, new Vector3(-6f, 0f, 0f));
			timeBar.AddComponent<TimeProgressBar>().bar = Make("Bar", timeBar.transform).transform;
			Transform parkingPlace = RoundHud(hud.transform);

			GameObject flow = Make("GameFlow", root);
			GameManager game = flow.AddComponent<GameManager>();
			game.parkingPlace = parkingPlace;
			MessageManager messages = flow.AddComponent<MessageManager>();
			flow.AddComponent<PlacementManager>().cam = GameObject.FindWithTag("MainCamera").GetComponent<UnityEngine.Camera>();

			GameObject menus = Make("GameMenus", root, new Vector3(0f, 0.5f, -5f));
			RoundPause(hud.transform, menus.transform, messages);
			MenuUIWindow(menus.transform, "Loading", "Loading...");
		}

		/// <summary>
		/// The game's MenuManager (with PauseManager) over every window under GameMenus, built last in the scene: the
		/// windows' behaviours wake (and hear the round's end) before the manager closes the windows. Those built
		/// before its object (the pause and options windows, the level's) start first too; the end window's (RoundEnd)
		/// come after it, so it is closed before they start and they start when it first opens, as in a window that
		/// starts closed.
		/// </summary>
		static void GameMenuManager()
		{
			Transform menus = GameObject.Find("GameMenus").transform;
			GameObject manager = Make("GameMenuManager", menus);
			RoundEnd(menus);
			manager.AddComponent<MenuManager>().menus = menus.GetComponentsInChildren<MenuWindow>(true);
			manager.AddComponent<PauseManager>();
		}

		/// <summary>A tappable button of the flow (flat collider, touch observer, Button) at height y (and x) of its parent.</summary>
		static GameObject FlowButton(Transform parent, string name, float y, float x = 0f)
		{
			return FlowButton<Button>(parent, name, y, x);
		}

		static GameObject FlowButton<T>(Transform parent, string name, float y, float x = 0f) where T : Button
		{
			GameObject button = Make(name, parent, new Vector3(x, y, 0f));
			button.AddComponent<BoxCollider>().size = new Vector3(2.4f, 0.8f, 0.1f);
			button.AddComponent<ExtendedObserverCollider>();
			button.AddComponent<T>();
			button.AddComponent<exSpriteFont>().text = name.Replace("Button", string.Empty);
			return button;
		}

		static GameObject[] FlowLights(Transform parent, string name)
		{
			GameObject[] lights = new GameObject[3];
			for (int i = 0; i < lights.Length; i++)
			{
				lights[i] = Make(name + (i + 1), parent);
				lights[i].AddComponent<exSpriteFont>().text = name.ToUpper();
			}
			return lights;
		}

		/// <summary>The level button the list copies: states, three stars, the level number, best score and time.</summary>
		static LevelButton LevelButtonTemplate(Transform parent)
		{
			GameObject go = Make("LevelButtonTemplate", parent);
			go.AddComponent<BoxCollider>().size = new Vector3(1.6f, 1f, 0.1f);
			go.AddComponent<ExtendedObserverCollider>();
			LevelButton button = go.AddComponent<LevelButton>();
			string[] states = { "LOCKED", "OPEN", "GOLD" };
			for (int i = 0; i < states.Length; i++)
			{
				button.stateParent[i] = Make(states[i], go.transform);
				button.stateParent[i].AddComponent<exSpriteFont>().text = states[i];
			}
			for (int i = 0; i < button.stars.Length; i++)
			{
				button.stars[i] = Make("Star" + (i + 1), go.transform);
				button.stars[i].AddComponent<exSpriteFont>().text = "*";
			}
			GameObject carIcon = Make("CarIcon", go.transform);
			button.icons = new[] { new LevelButton.CarIcon { vehicle = VehicleType.Car, icon = carIcon } };
			button.levelNumber = Make("Number", go.transform).AddComponent<exSpriteFont>();
			button.levelScore = Make("Score", go.transform).AddComponent<exSpriteFont>();
			button.levelTime = Make("Time", go.transform).AddComponent<exSpriteFont>();
			return button;
		}
	}
}
