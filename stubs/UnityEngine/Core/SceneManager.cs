// Stand-in for the Unity engine: SceneManager, loading the scenes the host registered by name.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Raised after a scene's builder has run and its objects are awake.</summary>
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene { name = Application.loadedLevelName }; }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		/// <summary>Build index = order in which the host registered the scenes.</summary>
		public static void LoadScene(int sceneBuildIndex) { LoadScene(System.Linq.Enumerable.ElementAt(Host.Scenes.Keys, sceneBuildIndex)); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { PlayerLoop.RequestScene(sceneName, mode == LoadSceneMode.Additive); }

		internal static void Loaded(string name, bool additive) { sceneLoaded?.Invoke(new Scene { name = name }, additive ? LoadSceneMode.Additive : LoadSceneMode.Single); }
	}
}
