// The start's developer tools: the build label, the OnGUI developer buttons and the car-settings download.
using System;
using System.Collections;
using BuildVersionInfo;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>The scene MenuButtonDemo's "Menu" button loads: the menu again.</summary>
		public const string DemoMenuSceneName = "Demo Menu";

		/// <summary>The build label (a persistent singleton, built once) and the "UNLOCK ALL LEVELS" button.</summary>
		static void MenuDevTools(Transform root)
		{
			if (UnityEngine.Object.FindObjectOfType<BuildVersion>() == null) Make("Build Version").AddComponent<BuildVersion>();
			root.gameObject.AddComponent<GUIUnlockAll>();
		}

		/// <summary>
		/// The time-scale field, the demo "Menu" button, the debug label, and the SettingsLoader. When
		/// PARKING_CAR_SETTINGS_URL points at a folder of "&lt;car&gt;.txt" files (file:// or a local http address),
		/// the player car's settings ("PlayerCar.txt") are fetched once the scene runs and applied to it; the
		/// debug label tells the outcome.
		/// </summary>
		static void GameDevTools(Transform root)
		{
			Host.RegisterScene(DemoMenuSceneName, BuildMenu);
			root.gameObject.AddComponent<GUITimeScale>();
			root.gameObject.AddComponent<MenuButtonDemo>();
			root.gameObject.AddComponent<GUIDebugLabel>();
			SettingsLoader loader = root.gameObject.AddComponent<SettingsLoader>();
			if (!string.IsNullOrEmpty(SettingsLoader.levelURL)) loader.StartCoroutine(LoadCarSettings("PlayerCar"));
		}

		static IEnumerator LoadCarSettings(string carName)
		{
			yield return null;
			SettingsLoader.LoadCarWWW(carName, error =>
			{
				if (error == null) SettingsLoader.LoadCar(carName, false);
				GUIDebugLabel.labelContent = error ?? "CAR SETTINGS LOADED";
				Debug.Log(GUIDebugLabel.labelContent);
			});
		}
	}
}
