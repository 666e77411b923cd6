using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the per-platform plugin managers: parameters, the config address and the ad and utility
/// providers the platform starts. The base is the manager of the platform this build runs on (the
/// Android build: Unity Ads video "UA", cross-promo interstitial videos "AAV", the Valvitix ads "AM",
/// the offer wall "OW" and Valinta music "VP"); the other platforms' managers derive from it.
/// </summary>
public class PlatformPluginManager : MonoBehaviour
{
	public static PlatformPluginManager Instance { get; private set; }

	/// <summary>
	/// Address of the remote config that a platform sets; used when PluginManager has no other.
	/// </summary>
	public static string xmlUrl = string.Empty;

	public static event PMAction ConfigurationWasChangedEvent;

	public bool isLandscape;
	public int xmlUpdateIntervalHours;
	public Dictionary<string, string> localParameters = new Dictionary<string, string>();
	public Dictionary<string, IProvider> providers = new Dictionary<string, IProvider>();

	/// <summary>
	/// The ad tracker's reports not yet sent (the videos' and the icons' displays), and the tracker once it is set:
	/// before, it has no parameters and the player's consents are not answered.
	/// </summary>
	readonly List<System.Action<PMAdTracker>> untrackedReports = new List<System.Action<PMAdTracker>>();
	PMAdTracker readyTracker;

	public PlatformPluginManager()
	{
	}

	public virtual void Initialize()
	{
		Instance = this;
		PMAdTracker tracker = new GameObject("PMAdTracker").AddComponent<PMAdTracker>();
		tracker.transform.parent = transform;
		PMAdTracker.InstallWasTrackedEvent += SetTracker;
		tracker.Initialize();
		PMRewardForCode.InitIfDoesntExist(transform);
		InitUtilityProviders();
		InitAdProviders();
		LoadMoreGames();
		if (PluginManager.IsPluginManagerReady)
		{
			StartDebug();
		}
		else
		{
			PluginManager.PluginManagerIsReadyEvent += StartDebug;
		}
	}

	/// <summary>
	/// The promoted apps of the ad network's more-games feed, for the more-games list and the ad icons,
	/// which the icons of each scene loaded get.
	/// </summary>
	void LoadMoreGames()
	{
		PMMGAppList.ClearMGAppList();
		string[] apps = PMMoreGamesBinding.GetApps();
		for (int i = 0; i < apps.Length; i++)
		{
			PMMGAppList.AddMGApp(apps[i], i, apps[i], string.Empty, 0f);
		}
		AdvertIconManager.Instance.RegisterSceneInteractiveIcons();
		ParkingGame.Gameplay.UnitySceneManager.LoadSceneFinished += RegisterSceneInteractiveIcons;
	}

	void RegisterSceneInteractiveIcons(string sceneName)
	{
		AdvertIconManager.Instance.RegisterSceneInteractiveIcons();
	}

	/// <summary>
	/// The tracker tracks the install once it is set (its parameters read, after the consents): the reports wait for it.
	/// </summary>
	void SetTracker()
	{
		readyTracker = GetComponentInChildren<PMAdTracker>();
		TrackReports();
	}

	/// <summary>
	/// The hidden config console, which the remote config switches on (ENABLE_TEST_GESTURE).
	/// </summary>
	void StartDebug()
	{
		PluginManager.PluginManagerIsReadyEvent -= StartDebug;
		StartCoroutine(StartDebugAfterRefresh());
	}

	/// <summary>
	/// A frame later, so that the console does not take the refresh that made the manager ready for its own.
	/// </summary>
	System.Collections.IEnumerator StartDebugAfterRefresh()
	{
		yield return null;
		PMHelper.StartDebug();
	}

	private void OnDestroy()
	{
		ConsentManager.Instance.ConsentsReadyEvent -= InitUtilityProviders;
		PluginManager.PluginManagerIsReadyEvent -= StartDebug;
		PMAdTracker.InstallWasTrackedEvent -= SetTracker;
		ParkingGame.Gameplay.UnitySceneManager.LoadSceneFinished -= RegisterSceneInteractiveIcons;
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// The provider of the given kind under this tag, or null.
	/// </summary>
	public static T GetProvider<T>(string tag) where T : class
	{
		IProvider provider;
		return Instance != null && Instance.providers.TryGetValue(tag, out provider) ? provider as T : null;
	}

	/// <summary>
	/// Every provider of the given kind, in the order they were started.
	/// </summary>
	public static List<T> GetProviders<T>() where T : class
	{
		List<T> result = new List<T>();
		if (Instance != null)
		{
			foreach (IProvider provider in Instance.providers.Values)
			{
				if (provider is T)
				{
					result.Add(provider as T);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Makes a provider's object, tells it the player's advertising consent when it takes one, and
	/// starts it under this manager.
	/// </summary>
	protected T AddProvider<T>(string tag, params string[] ids) where T : MonoBehaviour, IProvider
	{
		T provider = new GameObject(typeof(T).Name).AddComponent<T>();
		if (provider is IConsent)
		{
			(provider as IConsent).SetConsent(ConsentManager.Instance.HasConsent(ConsentType.advertisements));
		}
		providers[tag] = provider;
		if (provider is IVideoTracking)
		{
			TrackVideos(provider as IVideoTracking);
		}
		provider.Initialize(transform, ids);
		if (provider.transform.parent == null)
		{
			provider.transform.parent = transform;
		}
		return provider;
	}

	/// <summary>
	/// A video provider's request, display and click go to the ad tracker, the last two under the placement of the
	/// last request.
	/// </summary>
	void TrackVideos(IVideoTracking videos)
	{
		string placement = string.Empty;
		videos.GetVideoRequestEvent += (providerTag, variant) =>
		{
			placement = variant;
			Track(tracker => tracker.TrackRequest(providerTag, PMAdType.video, string.Empty, variant, string.Empty));
		};
		videos.VideoDisplayEvent += providerTag =>
		{
			string shown = placement;
			Track(tracker => tracker.TrackDisplay(providerTag, PMAdType.video, string.Empty, shown, string.Empty));
		};
		videos.VideoClickEvent += providerTag =>
		{
			string clicked = placement;
			Track(tracker => tracker.TrackClick(providerTag, PMAdType.video, string.Empty, clicked, string.Empty));
		};
	}

	/// <summary>
	/// A report to the ad tracker, sent once the tracker is set.
	/// </summary>
	public void Track(System.Action<PMAdTracker> report)
	{
		untrackedReports.Add(report);
		TrackReports();
	}

	/// <summary>
	/// Sends the reports through the tracker that is set and in use.
	/// </summary>
	void TrackReports()
	{
		if (readyTracker == null || readyTracker != PMAdTracker.instance)
		{
			return;
		}
		foreach (System.Action<PMAdTracker> report in untrackedReports)
		{
			report(readyTracker);
		}
		untrackedReports.Clear();
	}

	/// <summary>
	/// Passes a changed advertising consent to the providers that take one.
	/// </summary>
	public static void ChangeConsent(bool consent)
	{
		foreach (IConsent provider in GetProviders<IConsent>())
		{
			provider.ChangeConsent(consent);
		}
	}

	public virtual void DisplayAppInStore(string appId, string campaignId, string affiliateId)
	{
		PluginManager.DisplayAppInStore(appId, campaignId, affiliateId);
	}

	public virtual void BlockBackFromBackground()
	{
	}

	/// <summary>
	/// The music player takes its consent once, when it starts: it starts once the consents are ready.
	/// </summary>
	protected virtual void InitUtilityProviders()
	{
		ConsentManager.Instance.ConsentsReadyEvent -= InitUtilityProviders;
		if (!ConsentManager.Instance.ConsentsReady)
		{
			ConsentManager.Instance.ConsentsReadyEvent += InitUtilityProviders;
			return;
		}
		if (!providers.ContainsKey("VP"))
		{
			AddProvider<VPlayerProvider>("VP", PluginManager.GetParameter("ValintaAppId"));
		}
	}

	protected virtual void InitAdProviders()
	{
		AddProvider<PMUAProvider>("UA", PluginManager.GetParameter("UnityAdsAppId"));
		PMCrossPromoIVProvider crossPromo = AddProvider<PMCrossPromoIVProvider>("AAV");
		crossPromo.EndOfAdEvent += EndOfAd;
		AddProvider<ValvitixAdsProvider>("AM").EndOfAdEvent += EndOfAd;
		AddProvider<PMOfferWallProvider>("OW");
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
