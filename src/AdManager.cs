using UnityEngine;

/// <summary>
/// Banners, interstitials and the more-games window, through the ad providers the platform's plugin
/// manager started. Ads are shown unless they were bought off (PrefNamesInt.DisableAds); the providers'
/// answers decide whether there is an ad or a more-games list to show.
/// </summary>
public static class AdManager
{
	const string MoreGamesVariant = "DEFAULT";

	public static bool ShowAdsCheck()
	{
		return PlayerPrefs.GetInt(PrefNamesInt.DisableAds.ToString(), 0) == 0;
	}

	/// <summary>
	/// The more-games list is the one the ad network has handed over (PMMGAppList).
	/// </summary>
	public static bool IsMoreGamesAvailable()
	{
		return PMMGAppList.mgAppList != null && PMMGAppList.mgAppList.Count > 0;
	}

	/// <summary>
	/// Asks each ad provider in turn to show its more-games window, until one does.
	/// </summary>
	public static void ShowMoreGames()
	{
		foreach (IAdsProvider provider in PlatformPluginManager.GetProviders<IAdsProvider>())
		{
			if (provider.ShowMoreGames(MoreGamesVariant))
			{
				return;
			}
		}
		Debug.Log("AdManager: no more games available");
	}

	public static void UnblockAllAds()
	{
		foreach (IProvider provider in PlatformPluginManager.GetProviders<IAdsProvider>())
		{
			provider.IsProviderEnable = true;
		}
		Debug.Log("AdManager: ads unblocked");
	}

	public static void ShowProperBannerIfPossible()
	{
		if (!ShowAdsCheck())
		{
			return;
		}
		ValvitixBanner.Instance.ShowSmallBanner();
	}
}
