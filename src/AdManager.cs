using UnityEngine;

/// <summary>
/// Banners, interstitials and the more-games window. Ads are shown unless they were bought off
/// (PrefNamesInt.DisableAds); no ad network is reached, so there is never an ad to show.
/// </summary>
public static class AdManager
{
	public static bool ShowAdsCheck()
	{
		return PlayerPrefs.GetInt(PrefNamesInt.DisableAds.ToString(), 0) == 0;
	}

	/// <summary>
	/// The more-games list comes from the ad network; with none there is nothing to show.
	/// </summary>
	public static bool IsMoreGamesAvailable()
	{
		return false;
	}

	public static void ShowMoreGames()
	{
		Debug.Log("AdManager: no more games available");
	}

	public static void UnblockAllAds()
	{
		Debug.Log("AdManager: ads unblocked");
	}

	public static void ShowProperBannerIfPossible()
	{
		if (!ShowAdsCheck())
		{
			return;
		}
		Debug.Log("AdManager: no banner available");
	}
}
