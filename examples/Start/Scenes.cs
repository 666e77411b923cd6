// The start's scene builders: each scene the game names, built from the game's own classes with only the objects its jobs need.
using ParkingGame.Gameplay;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>The first scene in the build (index 0): it only loads the menu.</summary>
		public const string BootSceneName = "Boot";

		public static void Register()
		{
			Host.RegisterScene(BootSceneName, BuildBoot);
			Host.RegisterScene(UnitySceneManager.MenuSceneName, BuildMenu);
			Host.RegisterScene(UnitySceneManager.GameSceneName, BuildGame);
			RegisterPrefabs();
			RegisterTrafficPrefabs();
		}

		static GameObject Make(string name, Transform parent = null, Vector3 position = default(Vector3))
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = position;
			return go;
		}

		/// <summary>The managers that live through scene loads (the game's DontDestroyOnLoad component): built with the first menu (fresh), found after.</summary>
		static Transform Managers(out bool built)
		{
			GameObject managers = GameObject.Find("Managers");
			built = managers == null;
			if (built)
			{
				managers = Make("Managers");
				managers.AddComponent<DontDestroyOnLoad>();
			}
			return managers.transform;
		}

		static void Camera(string name)
		{
			GameObject cam = Make(name, null, new Vector3(0f, 0f, -10f));
			cam.tag = "MainCamera";
			UnityEngine.Camera c = cam.AddComponent<UnityEngine.Camera>();
			c.orthographic = true;
			c.orthographicSize = 5f;
		}

		static void BuildBoot()
		{
			Make("Boot").AddComponent<LoadSceneOnStart>();
		}

		static void BuildMenu()
		{
			Camera("Menu Camera");
			GameObject tools = Make("Dev Tools");
			tools.AddComponent<LoadSceneGUI>().sceneName = new[] { UnitySceneManager.GameSceneName };
			MenuDevTools(tools.transform);
			Transform managers = Managers(out bool fresh);
			MenuPlugins(Make("Plugins").transform, fresh ? managers : null);
			MenuStore(Make("Store").transform, fresh ? managers : null);
			MenuOverlay(Make("Overlay").transform);
			MenuUI(Make("UI").transform);
			MenuFlow(Make("Flow").transform);
			MenuChoicesShown(Make("ChoicesShown", null, new Vector3(-6.5f, 0f, 0f)).transform);
			MenuGarage(Make("Garage").transform);
			MenuDevices(Make("Devices").transform, fresh ? managers : null);
		}

		static void BuildGame()
		{
			Camera("Game Camera");
			GameObject tools = Make("Dev Tools");
			tools.AddComponent<LoadSceneGUI>().sceneName = new[] { UnitySceneManager.MenuSceneName };
			GameDevTools(tools.transform);
			// The car first (the cameras and the level elements look for it), the GameManager last (its Start loads the level);
			// another craft comes after the GameManager, in place of the car.
			VehicleType type = Settings.GameSettings.Instance.levelSettings.VehicleType;
			bool craft = type == VehicleType.Airplane || type == VehicleType.Boat || type == VehicleType.Spaceship;
			if (!craft)
			{
				GameVehicles(Make("Vehicles").transform);
				GameRewind(Make("Rewind").transform);
			}
			else
			{
				// The craft's input before the game's windows, as the car's: the options' sensitivity bar hands on to it.
				CraftInput(Make("Craft Input").transform);
			}
			GameElements(Make("Elements").transform);
			GameCameras(Make("Cameras").transform);
			GameTraffic(Make("Traffic").transform);
			GameGarage(Make("Garage").transform);
			GameFlow(Make("Flow").transform);
			GameChoicesShown(Make("RoundSigns").transform);
			GameLevels(Make("Levels").transform);
			GameGps(Make("GPS UI").transform);
			if (craft)
			{
				GameCraft(Make("Craft").transform, type);
				NestBodyCollider();
			}
			GameMenuManager();
		}
	}
}
