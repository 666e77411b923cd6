using System;
using UnityEngine;

namespace PluginAgents
{
	/// <summary>
	/// The game's preferences as the plugin layer keeps them: the player preferences of the device.
	/// </summary>
	public static class RemotePrefsAgent
	{
		public static int GetInt(string key)
		{
			return PlayerPrefs.GetInt(key);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return PlayerPrefs.GetFloat(key, defaultValue);
		}

		public static void SetFloat(string key, float value)
		{
			PlayerPrefs.SetFloat(key, value);
		}

		public static string GetString(string key, string defaultValue)
		{
			return PlayerPrefs.GetString(key, defaultValue);
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		public static void Save()
		{
			PlayerPrefs.Save();
		}

		public static void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
		}
	}

	/// <summary>
	/// Facebook like, Twitter follow, rating and sharing. No social service is reached: the pages
	/// are opened through Application.OpenURL and the share panel only prints what it would send.
	/// A like or follow is taken as done once its page has been opened.
	/// </summary>
	public static class SocialAgent
	{
		public static event Action FacebookLiked;
		public static event Action TwitterFollowed;

		public static void LikeFacebook()
		{
			Application.OpenURL(PluginManager.GetParameter("facebookUrl"));
			PlayerPrefs.SetInt(PrefNamesInt.IsFacebookLiked.ToString(), 1);
			if (FacebookLiked != null)
			{
				FacebookLiked();
			}
		}

		public static void FollowTwitter()
		{
			Application.OpenURL(PluginManager.GetParameter("twitterUrl"));
			PlayerPrefs.SetInt(PrefNamesInt.IsTwitterFollowed.ToString(), 1);
			if (TwitterFollowed != null)
			{
				TwitterFollowed();
			}
		}

		public static void RateThisApp()
		{
			PluginManager.RateThisApp();
		}

		/// <summary>
		/// Shares the game's store link through the sharing provider under the plugin manager.
		/// </summary>
		public static void OpenSharePanel(Vector3 position)
		{
			AndroidSharingProvider sharing = UnityEngine.Object.FindObjectOfType<AndroidSharingProvider>();
			if (sharing == null)
			{
				sharing = new GameObject("AndroidSharingProvider").AddComponent<AndroidSharingProvider>();
				sharing.Initialize(PluginManager.Instance != null ? PluginManager.Instance.transform : null);
			}
			string appId = PluginManager.GetLocalParameter("appId");
			sharing.OpenSharePanel(new string[] { "Try this game! ", "market://details?id=" + appId }, new Vector2(position.x, position.y));
		}

		/// <summary>
		/// A reward for liking is offered only when the remote config switches it on.
		/// </summary>
		public static bool IsFacebookBribeEnabled()
		{
			return PluginManager.GetRemoteParameter("PM_FACEBOOK_BRIBE_ON").ToUpperInvariant() == "TRUE";
		}

		public static bool IsFacebookLiked()
		{
			return PlayerPrefs.GetInt(PrefNamesInt.IsFacebookLiked.ToString(), 0) == 1;
		}

		public static bool IsTwitterBribeEnabled()
		{
			return PluginManager.GetRemoteParameter("PM_TWITTER_BRIBE_ON").ToUpperInvariant() == "TRUE";
		}

		public static bool IsTwitterFollowed()
		{
			return PlayerPrefs.GetInt(PrefNamesInt.IsTwitterFollowed.ToString(), 0) == 1;
		}
	}

	/// <summary>
	/// Hook for a publisher plugin that can start a game at once; no such plugin is installed.
	/// </summary>
	public static class CustomPluginAgent
	{
		public static void TryImmediateLaunch()
		{
			Debug.Log("CustomPluginAgent: no custom plugin to launch the game");
		}
	}
}
