/*
 * Adapts the cross-promo mechanism's interstitial video to the ad-provider interfaces. Initialize
 * creates a manager object and routes cache, click, cancel and close callbacks into the private
 * handlers. CacheInterstitial requests a video, and the cache handlers set interstitialLoaded and
 * raise the cached events. ShowAd clears that flag, shows the video and disables touches, while
 * the click and close handlers end the ad and re-enable touches through a counter. Initialize must
 * run first, because crossPromoMechanism is unset until then.
 */
using UnityEngine;
using BRANODEX.Utils;

public class PMCrossPromoIVProvider : MonoBehaviour, IProvider, IAdsProvider, ICachedInterstitial, IInterstitialTracking, ITouchesDisablingPossible{

	protected PMCrossPromoMechanism crossPromoMechanism;

	private string interstitialVideoAdAppId;

	private string lastInterstitialVariant;

	private bool interstitialLoaded = false;

	/// <summary>
	/// Counts outstanding touch disables: ShowAd adds one and each closing handler removes one.
	/// </summary>
	private int touchesSemafor = 0;

	public bool IsProviderEnable {
		get {
			return true;
		}
		set {
		}
	}

	public event AdAction FalseBackFromBackgroundEvent;

	public void Initialize(Transform parent, string[ ] ids) {
		if (PMLogger.DEBUG)
			PMLogger.Log ("PM CRROSSPROMO IV PROVIDER INIT");
		GameObject obj = new GameObject("CrossPromoInterstitialVideoAdsManager");
		CrossPromoInterstitialVideoAdsManager cpInterstitialVideoAdsManager = (CrossPromoInterstitialVideoAdsManager)obj.AddComponent<CrossPromoInterstitialVideoAdsManager>();
		crossPromoMechanism = PMCrossPromoMechanism.Instance;
		crossPromoMechanism.interstitialVideoCacheSucces += InterstitialVideoCacheSuccesHandler;
		crossPromoMechanism.interstitialVideoCacheFailEvent += InterstitialVideoCacheFailHandler;
		cpInterstitialVideoAdsManager.CrossPromoAdsManagerInterstitialVideoClickEvent += InterstitialVideoClickHandler;
		// Cancel and close share one handler, so either ends the ad and releases one touch
		// disable.
		cpInterstitialVideoAdsManager.CrossPromoAdsManagerInterstitialVideoCanceledEvent += InterstitialVideoClosedHandler;
		cpInterstitialVideoAdsManager.CrossPromoAdsManagerInterstitialVideoCloseEvent += InterstitialVideoClosedHandler;
	}

	public bool IsAdShowed {
		get {
			return true;
		}
	}

	public event AdAction AdFailEvent;

	public event AdAction EndOfAdEvent;

	public event AdAction EndOfMoreGamesEvent;

	public bool ShowAd(string variant) {
		if (PMLogger.DEBUG)
			PMLogger.Log("PM CRROSSPROMO IV SHOW INTERSTITIAL");
		if (InterstitialDisplayEvent != null)
			InterstitialDisplayEvent("AAV");

		if (FalseBackFromBackgroundEvent != null)
			FalseBackFromBackgroundEvent ();
		
		lastInterstitialVariant = variant;

		crossPromoMechanism.ShowInterstitialVideo(variant);
		// After showing, IsInterstitialCached reports false until another cache success arrives,
		// so every show needs a fresh CacheInterstitial.
		interstitialLoaded = false;
		OnTouchesDisable ();

		return true;
	}

	public bool ShowMoreGames(string variant) {
		return false;
	}

	public void CacheInterstitial(string variant) {
		if (PMLogger.DEBUG)
			PMLogger.Log("PM CRROSSPROMO IV LOAD INTERSTITIAL");
		// ToUpper makes the match case-insensitive, so "false" or "False" skips the request and
		// reports failure at once through the same handler the mechanism uses.
		if (PluginManager.GetParameter("PM_CROSS_PROMO_INTERSTITIAL_VIDEOS").ToUpper ( ) == "FALSE") {
			InterstitialVideoCacheFailHandler (string.Empty);
			return;
		}

		crossPromoMechanism.CacheInterstitialVideo("DEFAULT", variant);
	}

	public bool IsInterstitialCached() {
		return interstitialLoaded;
	}

	public event AdActionDoubleString GetInterstitialRequestEvent;

	public event AdActionString InterstitialCachedSuccessfulEvent;

	public event AdActionString InterstitialCachedFailEvent;

	public event AdActionString InterstitialClickedEvent;

	public event AdActionString InterstitialDisplayEvent;

	private void InterstitialVideoCacheSuccesHandler(string appId) {
		if (PMLogger.DEBUG)
			PMLogger.Log("PM CRROSSPROMO IV INTERSTITIAL LOAD SUCCESS");
		// Kept for the click handler's tracking and store page; it holds the most recent
		// successful app id.
		interstitialVideoAdAppId = appId;
		if (InterstitialCachedSuccessfulEvent != null)
			InterstitialCachedSuccessfulEvent("AAV");
		interstitialLoaded = true;
	}

	private void InterstitialVideoCacheFailHandler(string location) {
		if (PMLogger.DEBUG)
			PMLogger.Log("PM CRROSSPROMO IV INTERSTITIAL LOAD FAIL");
		if (InterstitialCachedFailEvent != null)
			InterstitialCachedFailEvent("AAV");
		interstitialLoaded = false;
	}

	private void InterstitialVideoClickHandler() {
		if (PMLogger.DEBUG)
			PMLogger.Log("PM CRROSSPROMO IV INTERSTITIAL CLICK");
		PMAdTracker.instance.TrackClick("AA", PMAdType.interstitial, interstitialVideoAdAppId, lastInterstitialVariant, string.Empty);
		PluginManager.DisplayAppInStore (interstitialVideoAdAppId, "crosspromo_intesrtitialVideo", PluginManager.GetLocalParameter ("appId"));
		if (InterstitialClickedEvent != null)
			InterstitialClickedEvent("AAV");
		// A click counts as closing too, raising EndOfAdEvent and releasing a touch disable.
		InterstitialVideoClosedHandler ();
	}

	private void InterstitialVideoClosedHandler() {
		if (PMLogger.DEBUG)
			PMLogger.Log("PM CRROSSPROMO IV INTERSTITIAL CLOSED");
		if (EndOfAdEvent != null)
			EndOfAdEvent();
		OnTouchesEnable ();
	}

	public event AdAction TouchesEnableEvent;

	public event AdAction TouchesDisableEvent;

	private void OnTouchesEnable() {
		// Example: two ShowAd calls raise the counter to 2; the first close drops it to 1 with no
		// event, and the second reaches 0 and fires TouchesEnableEvent. Calls at 0 change nothing,
		// so the counter never goes negative.
		if (touchesSemafor > 0) {
			touchesSemafor--;
			if (touchesSemafor == 0 && TouchesEnableEvent != null)
				TouchesEnableEvent ();
		}
	}

	private void OnTouchesDisable() {
		// Unlike the enable path, the disable event fires on every call, not only on the first.
		touchesSemafor++;
		if (TouchesDisableEvent != null)
			TouchesDisableEvent ();
	}

}
