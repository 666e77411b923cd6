// Stand-in for the publisher's native video-ad binding (Unity Ads bridge): no ad network is reached.
using UnityEngine;

/// <summary>
/// Native video-ad calls. No video is ever cached unless VideoReady is set (as a device with a
/// cached video would); a shown video is printed and reported watched to the "PMUAProvider" object,
/// the way the native side answers.
/// </summary>
public static class PMUABinding
{
	/// <summary>Whether the stand-in answers that a video is cached; false: no ads available.</summary>
	public static bool VideoReady = false;

	public static void Init(string appId, bool consent)
	{
		Debug.Log("PMUABinding: init " + appId + " (consent " + consent + ")");
	}

	public static bool IsVideoReady(string placement)
	{
		return VideoReady;
	}

	public static void ShowVideo(string placement)
	{
		Debug.Log("PMUABinding: showing video " + placement);
		GameObject receiver = GameObject.Find("PMUAProvider");
		if (receiver != null)
		{
			receiver.SendMessage("UADidStart", placement, SendMessageOptions.DontRequireReceiver);
			receiver.SendMessage("UADidFinnish", placement + "_^_2", SendMessageOptions.DontRequireReceiver);
		}
	}

	public static void ChangeConsent(bool consent)
	{
		Debug.Log("PMUABinding: consent " + consent);
	}
}
