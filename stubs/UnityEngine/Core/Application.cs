// Stand-in for the Unity engine: Application (paths, platform, scene loading by name, URLs) and Debug.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20 }
	public enum SystemLanguage { English = 10, Unknown = 42 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		static string dataFolder;

		/// <summary>
		/// These three flags are fixed values here, while Unity reports whether the editor, play
		/// mode or a mobile device is running.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static string unityVersion { get { return "5.6.0f3"; } }
		public static string identifier { get; set; } = "com.parkinggame.local";
		public static string bundleIdentifier { get { return identifier; } }
		public static string version { get; set; } = "1.0";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;

		/// <summary>The folder PlayerPrefs and saved data go to; the start chooses it.</summary>
		public static string persistentDataPath
		{
			// Reading this creates a ParkingGame folder under the system temp path. Unity gives a
			// per-app folder and has no setter. Setting it here also reloads PlayerPrefs from the
			// new folder.
			get { if (dataFolder == null) dataFolder = Path.Combine(Path.GetTempPath(), "ParkingGame"); Directory.CreateDirectory(dataFolder); return dataFolder; }
			set { dataFolder = value; PlayerPrefs.Reload(); }
		}
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }

		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { PlayerLoop.RequestScene(name, false); }
		public static void LoadLevelAdditive(string name) { PlayerLoop.RequestScene(name, true); }

		/// <summary>
		/// Only prints the address, whereas Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Host.QuitRequested = true; Console.WriteLine("Application.Quit"); }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		/// <summary>
		/// The draw methods and Break do nothing, while Unity draws in the Scene view or pauses the
		/// editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}
}
