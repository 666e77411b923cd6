// Stand-in for the publisher's Android native bridges and the AppsFlyer attribution SDK: they print what they would do.
using UnityEngine;

namespace BRANODEX.Utils
{
	/// <summary>Android utilities bridge; this device has no other apps and reports the program's own values.</summary>
	public class AndroidUtilitiesManager
	{
		static AndroidUtilitiesManager instance;
		public static AndroidUtilitiesManager Instance { get { return instance ?? (instance = new AndroidUtilitiesManager()); } }

		public void OpenApp(string appId) { Debug.Log("AndroidUtilitiesManager: open app " + appId); }
		public bool HasApp(string appId) { return false; }
		public string GetDeviceLanguage() { return Application.systemLanguage.ToString(); }
		public float GetSDKVersion() { return 0f; }
		public string GetOSVersionString() { return System.Environment.OSVersion.VersionString; }
		public string GetBundleIdentifier() { return Application.identifier; }
		public string GetAppVersion() { return Application.version; }
		public string GetBuildVersion() { return Application.version; }
	}
}

/// <summary>Android share sheet and clipboard bridge.</summary>
public class ValvitixAndroidNative
{
	static ValvitixAndroidNative instance;
	public static ValvitixAndroidNative Instance { get { return instance ?? (instance = new ValvitixAndroidNative()); } }

	public void OpenSharePanel(string message, string title, string chooserTitle) { Debug.Log("Share panel (" + chooserTitle + "): " + title + " | " + message); }
	public void OpenSharePanel(string message, string title, Texture2D image, string chooserTitle) { Debug.Log("Share panel (" + chooserTitle + ") with image: " + title + " | " + message); }
	public void CopyToClippboard(string text) { Debug.Log("Clipboard: " + text); }
}

/// <summary>Attribution tracking; events are printed.</summary>
public static class AppsFlyerProvider
{
	public static void TrackShare() { Debug.Log("AppsFlyer: share tracked"); }
}
