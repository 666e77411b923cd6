// The start's scene builders: each scene the game names, built from the game's own classes with only the objects its jobs need.
using ParkingGame.Gameplay;
using UnityEngine;

namespace Start
{
	public static class Scenes
	{
		public static void Register()
		{
			Host.RegisterScene(UnitySceneManager.MenuSceneName, BuildMenu);
			Host.RegisterScene(UnitySceneManager.GameSceneName, BuildGame);
		}

		static GameObject Make(string name, Transform parent = null, Vector3 position = default(Vector3))
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = position;
			return go;
		}

		static void Camera(string name)
		{
			GameObject cam = Make(name, null, new Vector3(0f, 0f, -10f));
			cam.tag = "MainCamera";
			UnityEngine.Camera c = cam.AddComponent<UnityEngine.Camera>();
			c.orthographic = true;
			c.orthographicSize = 5f;
		}

		static void BuildMenu()
		{
			Camera("Menu Camera");
			GameObject tools = Make("Dev Tools");
			tools.AddComponent<LoadSceneOnStart>();
			tools.AddComponent<LoadSceneGUI>().sceneName = new[] { UnitySceneManager.GameSceneName };
		}

		static void BuildGame()
		{
			Camera("Game Camera");
			GameObject tools = Make("Dev Tools");
			tools.AddComponent<LoadSceneGUI>().sceneName = new[] { UnitySceneManager.MenuSceneName };
			tools.AddComponent<GUITimeScale>();
		}
	}
}
