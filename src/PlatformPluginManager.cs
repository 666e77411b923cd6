using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the per-platform plugin managers: parameters, the config address and the ad and utility
/// providers the platform starts.
/// </summary>
public abstract class PlatformPluginManager : MonoBehaviour
{
	/// <summary>
	/// Address of the remote config that a platform sets; used when PluginManager has no other.
	/// </summary>
	public static string xmlUrl = string.Empty;

	public static event PMAction ConfigurationWasChangedEvent;

	public bool isLandscape;
	public int xmlUpdateIntervalHours;
	public Dictionary<string, string> localParameters = new Dictionary<string, string>();
	public Dictionary<string, IProvider> providers = new Dictionary<string, IProvider>();

	public PlatformPluginManager()
	{
	}

	public virtual void Initialize()
	{
		InitUtilityProviders();
		InitAdProviders();
	}

	public virtual void DisplayAppInStore(string appId, string campaignId, string affiliateId)
	{
		PluginManager.DisplayAppInStore(appId, campaignId, affiliateId);
	}

	public virtual void BlockBackFromBackground()
	{
	}

	protected virtual void InitUtilityProviders()
	{
	}

	protected virtual void InitAdProviders()
	{
	}

	/// <summary>
	/// Called when a provider reports that its ad has ended.
	/// </summary>
	public void EndOfAd()
	{
		Debug.Log("PlatformPluginManager: end of ad");
	}

	/// <summary>
	/// Raised by PluginManager after a new remote config has been loaded.
	/// </summary>
	internal static void OnConfigurationWasChanged()
	{
		if (ConfigurationWasChangedEvent != null)
		{
			ConfigurationWasChangedEvent();
		}
	}
}
