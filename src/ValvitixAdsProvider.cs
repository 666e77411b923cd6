using UnityEngine;

/// <summary>
/// Ad provider over the Valvitix banner SDK. The SDK has no ad to give, so every ad request fails; the
/// more-games window shows the more-games feed's apps.
/// </summary>
public class ValvitixAdsProvider : MonoBehaviour, IProvider, IAdsProvider
{
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;

	bool isProviderEnable = true;

	public bool IsProviderEnable
	{
		get { return isProviderEnable; }
		set { isProviderEnable = value; }
	}

	public bool IsAdShowed
	{
		get { return false; }
	}

	public void Initialize(Transform parent, string[] ids)
	{
		if (parent != null)
		{
			transform.parent = parent;
		}
		ValvitixBanner.Instance.UpdateSequences();
	}

	public bool ShowAd(string variant)
	{
		if (!isProviderEnable)
		{
			return false;
		}
		ValvitixBanner.Instance.ShowFullScreen();
		if (AdFailEvent != null)
		{
			AdFailEvent();
		}
		return false;
	}

	/// <summary>
	/// The more-games window, with the apps of the ad network's more-games feed.
	/// </summary>
	public bool ShowMoreGames(string variant)
	{
		return ValvitixMoreGamesWindowManager.Instance.ShowMoreGames();
	}
}
