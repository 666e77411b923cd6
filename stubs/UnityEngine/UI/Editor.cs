// Stand-in for the Unity engine: UnityEditor (the editor calls a game file makes under CAN_USE_UNITY_EDITOR).
namespace UnityEditor
{
	public static class EditorUtility
	{
		/// <summary>No dialog is shown: the message is logged and the OK button counts as pressed.</summary>
		public static bool DisplayDialog(string title, string message, string ok)
		{
			UnityEngine.Debug.Log("[Dialog] " + title + ": " + message + " [" + ok + "]");
			return true;
		}
	}

	public static class EditorApplication
	{
		public static bool isPlaying { get; set; }
	}
}
