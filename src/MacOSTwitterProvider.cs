/*
 * Placeholder Twitter provider for macOS. It can be reparented and switched on or off, but it
 * reports that the user cannot tweet and its tweet calls do nothing. It also has helpers for
 * downloading a resource and for finding a local Twitter folder.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using BRANODEX.Utils;

public class MacOSTwitterProvider : MonoBehaviour, IProvider
{
	#region Events

	public event AdAction FalseBackFromBackgroundEvent;

	void OnFalseBackFromBackground()
	{
		if (FalseBackFromBackgroundEvent != null)
			FalseBackFromBackgroundEvent();
	}

	#endregion
	bool isProviderEnable = true;

	#region Init

	/// <summary>
	/// The ids argument is ignored, and a null parent keeps the current parent.
	/// </summary>
	public void Initialize(Transform parent, string[] ids)
	{
		if (PMLogger.DEBUG)
			PMLogger.Log("Start Twitter Initialization");
		if (parent != null)
		{
			transform.parent = parent;
		}
		if (PMLogger.DEBUG)
			PMLogger.Log("Finish Twitter Initialization");
	}

	#endregion
	#region Control Panel API

	public bool IsProviderEnable
	{
		get
		{
			return isProviderEnable;
		}
		set
		{
			isProviderEnable = value;
		}
	}

	public bool CanUserTweet()
	{
		return false;
	}

	public void Tweet(string status)
	{

	}

	public void Tweet(string status, string pathToImage)
	{

	}
	public void Tweet(string status, string pathToImage, string link)
	{

	}
		
	public void TweetWithUrlGraphic(string status, string urlToImage, string link)
	{
	}

	#endregion
	/// <summary>
	/// A coroutine that yields the WWW request, so it resumes only after the download has finished.
	/// </summary>
	IEnumerator DownloadResource(string url, string status, string link)
	{
		WWW www = new WWW(url);
		if (PMLogger.DEBUG)
			PMLogger.Log("Twitter START DOWNLOAD graphics " + url);
		yield return www;
	}

	/// <summary>
	/// Uses the parent of Application.dataPath, so a data path of /X/App/Data gives /X/App/Twitter,
	/// and the folder is created if it is missing.
	/// </summary>
	string GetResourcesDirectoryPath()
	{
		DirectoryInfo parent = Directory.GetParent(Application.dataPath);
		string mediaDirPath = parent.FullName + "/Twitter";
		if (!Directory.Exists(mediaDirPath))
		{
			Directory.CreateDirectory(mediaDirPath);
		}
		return mediaDirPath;
	}
}
