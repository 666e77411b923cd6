using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ParkingGame.Gameplay
{
	/// <summary>
	/// Loads the game's two Unity scenes by name and tells listeners when a load has finished.
	/// </summary>
	public static class UnitySceneManager
	{
		public const string MenuSceneName = "menu";
		public const string GameSceneName = "game";

		public static event Action<string> LoadSceneFinished;

		static UnitySceneManager()
		{
			SceneManager.sceneLoaded += (scene, mode) => LoadSceneFinished?.Invoke(scene.name);
		}

		public static string CurrentSceneName
		{
			get { return SceneManager.GetActiveScene().name; }
		}

		public static bool CurrentSceneEquals(string sceneName)
		{
			return CurrentSceneName == sceneName;
		}

		public static void LoadUnityScene(string sceneName)
		{
			SceneManager.LoadScene(sceneName);
		}

		public static void LoadUnitySceneAdditive(string sceneName)
		{
			SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
		}
	}
}
