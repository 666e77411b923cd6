// The start's developer tools: the build label, the OnGUI developer buttons, text fields and labels, the lightmap
// debug, the menu with the game over it, and the car-settings window.
using BuildVersionInfo;
using ParkingGame.Gameplay;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>The scene MenuButtonDemo's "Menu" button loads: the menu again.</summary>
		public const string DemoMenuSceneName = "Demo Menu";

		/// <summary>The scene the menu's "LOAD Menu Additive" button loads: the menu, whose LoadMenuAdditive puts the game scene over it.</summary>
		public const string MenuAdditiveSceneName = "Menu Additive";

		/// <summary>
		/// The build label (a persistent singleton, built once), the "UNLOCK ALL LEVELS" and "SET SHADER" buttons,
		/// and a "LOAD Menu Additive" button beside "LOAD game".
		/// </summary>
		static void MenuDevTools(Transform root)
		{
			if (UnityEngine.Object.FindObjectOfType<BuildVersion>() == null) Make("Build Version").AddComponent<BuildVersion>();
			root.gameObject.AddComponent<GUIUnlockAll>();
			root.gameObject.AddComponent<GUISetShaders>();
			Host.RegisterScene(MenuAdditiveSceneName, () =>
			{
				BuildMenu();
				Make("Game Over Menu").AddComponent<LoadMenuAdditive>();
			});
			root.GetComponent<LoadSceneGUI>().sceneName = new[] { UnitySceneManager.GameSceneName, MenuAdditiveSceneName };
		}

		/// <summary>
		/// The time-scale field, the demo "Menu" button, the debug label, the scenery-name field and the lightmap debug
		/// (the GUIObjectEnabler's "Time Scale", "Level Settings" and "Lightmap Debug" buttons show and hide them;
		/// the scenery-name field is hidden at first), the SettingsLoader and the WWWLoadingWindow for the player car. When
		/// PARKING_CAR_SETTINGS_URL points at a folder of "&lt;car&gt;.txt" files (file:// or a local http address),
		/// the window's auto-load is on: it fetches the car's settings ("PlayerCar.txt") as the scene starts and
		/// applies them, and the debug label tells the outcome.
		/// </summary>
		static void GameDevTools(Transform root)
		{
			Host.RegisterScene(DemoMenuSceneName, BuildMenu);
			GameObject timeScale = Make("Time Scale", root);
			timeScale.AddComponent<GUITimeScale>();
			root.gameObject.AddComponent<MenuButtonDemo>();
			root.gameObject.AddComponent<GUIDebugLabel>();
			GameObject levelSettings = Make("Level Settings", root);
			levelSettings.AddComponent<GUIDisplayLevelSettings>();
			levelSettings.SetActive(false);
			root.gameObject.AddComponent<GUIObjectEnabler>().gameObjects = new[] { timeScale, levelSettings, GameDevToolsLightmap(root) };
			root.gameObject.AddComponent<SettingsLoader>();
			WWWLoadingWindow carSettings = root.gameObject.AddComponent<WWWLoadingWindow>();
			carSettings.carName = "PlayerCar";
			carSettings.autoLoad = !string.IsNullOrEmpty(SettingsLoader.levelURL);
		}

		/// <summary>
		/// A lightmapped renderer (lightmap 0, a quarter of it) whose ExposeLightmapIndex keeps its index and offset in
		/// its fields, with the FontLightmapDebug text that tells them, turned to the car camera; hidden at first.
		/// </summary>
		static GameObject GameDevToolsLightmap(Transform root)
		{
			GameObject lit = Make("Lightmap Debug", root, new Vector3(2f, 1f, 6f));
			MeshRenderer renderer = lit.AddComponent<MeshRenderer>();
			renderer.lightmapIndex = 0;
			renderer.lightmapScaleOffset = new Vector4(0.5f, 0.5f, 0.5f, 0f);
			lit.AddComponent<ExposeLightmapIndex>();
			GameObject text = Make("LightmapInfo", lit.transform, new Vector3(0f, 1f, 0f));
			FontLightmapDebug debug = lit.AddComponent<FontLightmapDebug>();
			debug.font = text.AddComponent<exSpriteFont>();
			debug.fontPivot = text.transform;
			lit.SetActive(false);
			return lit;
		}
	}
}
