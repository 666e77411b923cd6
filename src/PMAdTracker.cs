/*
 * Reports ad activity (requests, displays, clicks) and a one-time install to a tracking server as
 * GET requests, and raises static events for local listeners. Initialize must run first: it
 * creates the per-provider counters and puts off setup until the plugin manager and consents are
 * ready. Setup gathers identifiers, hashes them into the r signature, picks the server from remote
 * or else local parameters, and may switch tracking off. Each Track method counts, notifies
 * subscribers, builds a URL whose Repetition value comes from PMActivityTracker or from the local
 * counters, and sends it in a coroutine.
 */
using UnityEngine;
using System.Collections;
using BRANODEX.Utils;
using ValvitixExtension;
using System.Collections.Generic;
using System;


public class PMAdTracker : MonoBehaviour {

	//START server start track info no matter what on
	public static AdAction<string, PMAdType> RequestWasTrackedEvent = null;

	//DISPLAY events
	public static AdAction<string, PMAdType> DisplayWasTrackedEvent;

	//CLICK events
	public static AdAction<string, PMAdType> ClickedWasTrackedEvent;

	//INSTALL info
	public static AdAction InstallWasTrackedEvent = null;
	//END installation tracking

	//START configuration
	public static PMAdTracker instance;
	
	/// <summary>
	/// Starts true and is only ever set to false, by the remote PM_AD_TRACKER_ON switch or a bad
	/// unique_app_name. Every install and Track path checks it.
	/// </summary>
	private bool adTrackerOn = true;
	/// <summary>
	/// The default tracking server, from the setting PM_AD_TRACKER_SERVER (an address on this machine);
	/// the PM_AD_TRACKER_URL parameter takes precedence.
	/// </summary>
	private string serverUrl = Environment.GetEnvironmentVariable("PM_AD_TRACKER_SERVER") ?? "http://127.0.0.1";
	
	// configuration params
	private string uniqueAppName = string.Empty;
	/// <summary>
	/// Holds the store language with analytics consent, otherwise "XX". It is lowercased when
	/// placed in a URL.
	/// </summary>
	private string geoLocalisation = string.Empty;
	private string platform = string.Empty;
	private string userId = string.Empty;
	/// <summary>
	/// Sent as the r parameter. It must be computed after userId and appId are set, because
	/// CreateMagicSecret reads both.
	/// </summary>
	private string magicSecret = string.Empty;
	private string appId  = string.Empty;
	
	// params for request link in requested, displayed and clicked track
	private int interCounter;
	private int iiCounter;
	private int mgCounter;
	private int videoCounter;
	private int bannerCounter;
	
	/// <summary>
	/// Keyed by the provider string as passed, so case matters: "aa" and "AA" count apart, though
	/// both go out as "AA". Track calls made before Initialize find these null and throw.
	/// </summary>
	private Dictionary<string,int> providerRequestsCounter;
	private Dictionary<string,int> providerImpressionCounter;
	//END configuration
	
	// handling action event with instance
	private void OnRequestWasTracked(string providerTag, PMAdType adType)
	{
		// A static event with no subscribers is null, so it is checked before invoking. The other
		// On methods do the same.
		if(RequestWasTrackedEvent != null)
		{
			RequestWasTrackedEvent(providerTag, adType);
		}
	}
	
	private void OnDisplayWasTracked(string providerTag, PMAdType adType)
	{
		if(DisplayWasTrackedEvent != null)
		{
			DisplayWasTrackedEvent(providerTag, adType);
		}

		// Only displays move these per-type counters. Ad types not listed leave every counter
		// unchanged.
		switch (adType)
		{
			case PMAdType.banner:
				bannerCounter++;
				break;
			case PMAdType.interactive_icon:
				iiCounter++;
				break;
			case PMAdType.interstitial:
				interCounter++;
				break;
			case PMAdType.video:
				videoCounter++;
				break;
			default:
				break;
		}
	}
	
	private void OnClickedWasTracked(string providerTag, PMAdType adType)
	{
        if (ClickedWasTrackedEvent != null)
		{
            ClickedWasTrackedEvent(providerTag, adType);
		}
	}

    private void OnInstallWasTracked()
	{
		if(InstallWasTrackedEvent != null)
		{
			InstallWasTrackedEvent();
		}
	}

	// configuration
	public void Initialize()
	{
		// Created before setup can be deferred, so Track calls made while setup waits still have
		// counters.
		providerImpressionCounter = new Dictionary<string, int>();
		providerRequestsCounter = new Dictionary<string, int>();
		
		if(PluginManager.IsPluginManagerReady)
		{
			InitializeWhenPMIsReady();
		}
		else
		{
			// If the plugin manager is not ready yet, setup runs later from its ready event.
			PluginManager.PluginManagerIsReadyEvent += InitializeWhenPMIsReady;
		}

        if (PMLogger.DEBUG)
        {
            PMLogger.Log("PMAdTracker :: Initialize");
        }

		// When the plugin manager is already ready, setup has already run synchronously before
		// instance is assigned.
		instance = this;
	}
	
	/// <summary>
	/// Runs during setup and again on each ConfigurationWasChangedEvent. The remote value wins over
	/// the local one, and if both are empty serverUrl keeps its earlier value.
	/// </summary>
	private void SetConfigiration()
	{
        if (PMLogger.DEBUG)
        {
            PMLogger.Log("PMAdTracker :: SetConfigiration");
        }

		// read data from local (or remote) config
		if(PluginManager.GetRemoteParameter("PM_AD_TRACKER_URL") != string.Empty)
		{
			ChooseBestServer(PluginManager.GetRemoteParameter("PM_AD_TRACKER_URL"));
		}
		else if(PluginManager.GetLocalParameter("PM_AD_TRACKER_URL") != string.Empty)
		{
			ChooseBestServer(PluginManager.GetLocalParameter("PM_AD_TRACKER_URL"));
		}
	}

	private void ChooseBestServer(string serversUrl)
	{
		// Entries are separated by ';' and empty ones are dropped. For example "a;;b" gives
		// ["a","b"].
		string[] servers = serversUrl.SplitWithoutEmpty(';');

        if (PMLogger.DEBUG)
        {
            PMLogger.Log("PMAdTracker :: ChooseBestServer :: " + serversUrl);
        }

		if(servers == null)
		{
			return;
		}
		
		// Both branches use the first entry, so "a;b" sets server a. With zero entries the server
		// is unchanged.
		if(servers.Length == 1)
		{
			SetServer(servers[0]);
		}
		else if(servers.Length > 1)
		{
			SetServer(servers[0]);
		}
	}

	private void SetServer(string serverUrl)
	{
        if (PMLogger.DEBUG)
        {
            PMLogger.Log("PMAdTracker :: SetServer :: " + serverUrl);
        }

		this.serverUrl = serverUrl;
		// The remote switch is checked before the install attempt. The switch can only turn
		// tracking off, never back on.
		if(PluginManager.GetRemoteParameter("PM_AD_TRACKER_ON").ToUpper()=="FALSE")
			adTrackerOn = false;

		// Each call can raise InstallWasTrackedEvent. The install request itself still goes out
		// only while the PM_AT_FIRST_START flag is 0.
		if(serverUrl!=null && adTrackerOn)
			TrackInstall();
	}

	
	private void InitializeWhenPMIsReady()
	{
        if (PMLogger.DEBUG)
        {
            PMLogger.Log("PMAdTracker :: InitializeWhenPMIsReady");
        }

		// Both subscriptions are removed first, so the handler is attached at most once whichever
		// event called it.
		PluginManager.PluginManagerIsReadyEvent -= InitializeWhenPMIsReady;

		ConsentManager.Instance.ConsentsReadyEvent -= InitializeWhenPMIsReady;

		if (!ConsentManager.Instance.ConsentsReady)
		{
			// Re-entered from the consent event once consents are ready. The plugin manager is
			// ready by then.
			ConsentManager.Instance.ConsentsReadyEvent += InitializeWhenPMIsReady;
			return;
		}


        //Editor
        if (Application.isEditor)
        {
            // In the editor setup stops here. Identifiers stay empty and serverUrl keeps its
            // default.
            return;
        }
		
		PlatformPluginManager.ConfigurationWasChangedEvent += SetConfigiration;
		
		SetAllParams();
		SetConfigiration();
		

		// Trace of a first launch with a server configured: SetServer calls TrackInstall, which
		// sets the flag and sends the install, then this call raises the event again but sends
		// nothing.
		if(adTrackerOn)
			TrackInstall();
	}
	
	private string CreateMD5(string stringToHash)
	{
		string sourceMD5 = string.Empty;
		// MD5 gives 16 bytes. Each becomes two lowercase hex digits, so byte 0x0a becomes "a" and
		// is padded to "0a", for 32 characters in all.
		byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(stringToHash));
		for (int i = 0; i < hash.Length; i++){
			sourceMD5 += System.Convert.ToString(hash[i],16).PadLeft(2,'0');
		}
		return sourceMD5;
	}

	private void SetAllParams()
    {
		// A bad app name switches tracking off, but the remaining parameters are still filled in.
		CheckUniqueAppNameAndQuitIfIncorrect();
		
		platform = "android";

		// Without analytics consent, neither the advertising id nor the store language is read. A
		// consent id and the "XX" geo are used instead.
		if (ConsentManager.Instance.HasConsent(ConsentType.analytics))
		{
			geoLocalisation = PMNativeUtils.GetAppstoreLang();
			userId = PMNativeUtils.GetAdvertisingId();
		}
		else
		{
			geoLocalisation = "XX";
			userId = ConsentManager.Instance.GetUserConsentId(32);
		}
		
		appId = PluginManager.GetLocalParameter("appId");

		CreateMagicSecret();

		// Each push-token registration sends an install request, subject to the on switch only.
		PushNotificationsAndroid.OnRegisteredForPushNotificationsEvent += RegisterInstallAfterReceivedPushToken;

	}

	private void RegisterInstallAfterReceivedPushToken(string token)
	{
		if (!adTrackerOn)
			return;

		// While tracking is on, the flag is set and the install is sent on every token event,
		// whatever the flag held before.
		PlayerPrefs.SetInt("PM_AT_FIRST_START", 1);
		string trackInstallUrl = GetTrackInstallUrl();


        if (PMLogger.DEBUG)
        {
            PMLogger.Log("PMAdTracker :: RegisterInstallAfterReceivedPushToken :: " + trackInstallUrl);
        }

		StartCoroutine(MakeRequestCoroutine(trackInstallUrl));
	}
	

	private void CreateMagicSecret()
	{
		// Hashes a fixed prefix, userId and appId joined by underscores, so any change to either
		// id changes r.
		magicSecret = CreateMD5( "YOUR_SECRET_SALT_" + userId + "_" + appId + "_" );
	}
	// end - configuration
	
	private void CheckUniqueAppNameAndQuitIfIncorrect()
	{
		uniqueAppName = PluginManager.GetParameter("unique_app_name");

		// Fails when the name is empty, or when it equals the given literal while appId differs
		// from its given literal.
		if(uniqueAppName == string.Empty || (uniqueAppName == "NPM123" && PluginManager.GetLocalParameter("appId") != "YOUR_APP_ID"))
		{
			// Here only an exact "FALSE" skips the quit popup. PM_AD_TRACKER_ON is uppercased
			// before its comparison.
			if(PluginManager.GetRemoteParameter("PM_FORCE_QUIT_ON") != "FALSE")
			{
                PluginManager.PopupButtonClickEvent += HandlePopupButtonClickEvent;
                PluginManager.ShowPopup("YOU FORGOT KEY \"unique_app_name\" IN PLIST", "You forgot key \"unique_app_name\" in plist, application will be killed. Greetings from PM Team.", "OK");
			}
			
			adTrackerOn = false;
		}
	}

    private void HandlePopupButtonClickEvent(string value)
    {
        // Any button value unsubscribes and then quits the application.
        PluginManager.PopupButtonClickEvent -= HandlePopupButtonClickEvent;
        Application.Quit();
    }
	
	// requests
	private string GetTrackInstallUrl()
	{
        if (PMLogger.DEBUG)
        {
            PMLogger.Log("PMAdTracker :: GetTrackInstallUrl");
        }

		return GetBaseUrl("installed");
	}

	private string GetRequestUrl(string provider, PMAdType adType, string promotedApp, string variant, string creative, int repetitions)
	{
		return GetAdTrackUrl("requested", provider, adType, promotedApp, variant, creative, repetitions);
	}

	private string GetDisplayUrl(string provider, PMAdType adType, string promotedApp, string variant, string creative, int repetitions)
	{
		return GetAdTrackUrl("displayed", provider, adType, promotedApp, variant, creative, repetitions);
	}

	private string GetClickUrl(string provider, PMAdType adType, string promotedApp, string variant, string creative, int repetitions)
	{
		// Built on its own rather than through GetAdTrackUrl. The promoted app goes in From
		// instead of Ads, and Type comes before it.
		return serverUrl + "/trackcp/clicked"
			+ "?r=" + magicSecret
			+ "&User=" + userId
			+ "&App=" + appId
			+ "&Platform=" + platform
			+ "&Geo=" + geoLocalisation.ToLower()
			+ "&Provider=" + provider
			+ "&Type=" + AdTypeToString(adType)
			+ "&From=" + promotedApp
			+ "&Placement=" + variant
			+ "&Variant=" + creative
			+ "&Repetition=" + repetitions;
	}
	
	// generic url create methods
	private string GetBaseUrl(string urlType)
	{
		// Shared prefix for install, requested and displayed URLs: the path segment, then
		// signature, user, app, platform and geo.
		return serverUrl + "/trackcp/" + urlType
			+ "?r=" + magicSecret
			+ "&User=" + userId
			+ "&App=" + appId
			+ "&Platform=" + platform
			+ "&Geo=" + geoLocalisation.ToLower();
	}
	
	private string GetAdTrackUrl(string urlType, string provider, PMAdType adType, string promotedApp, string variant, string creative, int repetitions)
	{
		// Parameter names shift here: variant is sent as Placement and creative as Variant.
		return GetBaseUrl(urlType)
			+ "&Provider=" + provider
			+ "&Ads=" + promotedApp
			+ "&Type=" + AdTypeToString(adType)
			+ "&Placement=" + variant
			+ "&Variant=" + creative
			+ "&Repetition=" + repetitions;
	}
	// end - request
	
	// ad track
	private void TrackInstall()
	{
        if (PMLogger.DEBUG)
        {
            PMLogger.Log("PMAdTracker :: TrackInstall 1");
        }

		if (!adTrackerOn)
		{
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("PMAdTracker :: TrackRequest :: tracking is off");
            }

			return;
		} 

		// Raised on every pass, before the flag check, so listeners hear of installs that send no
		// request.
		OnInstallWasTracked();

		// The flag lives in PlayerPrefs and persists across launches, so this request goes out
		// once until the flag is cleared.
		if(PlayerPrefs.GetInt("PM_AT_FIRST_START", 0) == 0)
		{
			PlayerPrefs.SetInt("PM_AT_FIRST_START", 1);
			string trackInstallUrl = GetTrackInstallUrl();

            if (PMLogger.DEBUG)
            {
                PMLogger.Log("PMAdTracker :: TrackInstall 2 :: " + trackInstallUrl);
            }

			StartCoroutine(MakeRequestCoroutine(trackInstallUrl));
		}
	}


	public void TrackRequest(string provider, PMAdType adType, string promotedApp, string variant, string creative)
	{
		// Counted even while tracking is off, so numbering carries on. For example, a third
		// request from "x" sends Repetition=3 whether or not the first two were sent.
		if(!providerRequestsCounter.ContainsKey(provider))
		{
			providerRequestsCounter.Add(provider, 0);
		}

		providerRequestsCounter[provider]++;
		
		if (!adTrackerOn)
		{
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("PMAdTracker :: TrackRequest :: tracking is off");
            }

			return;
		} 
		
		OnRequestWasTracked(provider, adType);

		string trackRequestedUrl;

		string providerUpper = provider.ToUpper();
		// The uppercased name is compared, so "aa" also takes this branch. Here repetitions come
		// from PMActivityTracker per promoted app rather than per provider.
		if(providerUpper == "AA" || adType == PMAdType.interactive_icon)
		{
			PMImpressionType impressionType = TranslatePMAdType(adType);

			trackRequestedUrl = GetRequestUrl(providerUpper, adType, promotedApp, variant, creative, PMActivityTracker.CheckRequestCount(promotedApp, impressionType));
		}
		else
		{
			trackRequestedUrl = GetRequestUrl(providerUpper, adType, promotedApp, variant, creative, providerRequestsCounter[provider]);
		}

		StartCoroutine(MakeRequestCoroutine(trackRequestedUrl));
	}

	public void TrackDisplay(string provider, PMAdType adType, string promotedApp, string variant, string creative)
	{
		if(!providerImpressionCounter.ContainsKey(provider))
		{
			providerImpressionCounter.Add(provider, 0);
		}
		
		providerImpressionCounter[provider]++;
		
		if (!adTrackerOn)
		{
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("PMAdTracker :: TrackRequest :: tracking is off");
            }

			return;
		} 
		
		OnDisplayWasTracked(provider, adType);
		
		string trackRequestedUrl;

		string providerUpper = provider.ToUpper();
		if(providerUpper == "AA" || adType == PMAdType.interactive_icon)
		{
			PMImpressionType impressionType = TranslatePMAdType(adType);

			trackRequestedUrl = GetDisplayUrl(providerUpper, adType, promotedApp, variant, creative, PMActivityTracker.CheckImpressionCount(promotedApp, impressionType));
		}
		else
		{
			trackRequestedUrl = GetDisplayUrl(providerUpper, adType, promotedApp, variant, creative, providerImpressionCounter[provider]);
		}

		StartCoroutine(MakeRequestCoroutine(trackRequestedUrl));
	}
	
	public void TrackClick(string provider, PMAdType adType, string promotedApp, string variant, string creative)
	{
		// Clicks add the key but never increment it. The Repetition sent is the provider's display
		// count so far: 2 after two displays, or 0 with none.
		if(!providerImpressionCounter.ContainsKey(provider))
		{
			providerImpressionCounter.Add(provider, 0);
		}
		if (!adTrackerOn)
		{
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("PMAdTracker :: TrackRequest :: tracking is off");
            }

			return;
		} 
		
		OnClickedWasTracked(provider, adType);
		
		string trackRequestedUrl;
		string providerUpper = provider.ToUpper();
		if(providerUpper == "AA" || adType == PMAdType.interactive_icon)
		{
			PMImpressionType impressionType = TranslatePMAdType(adType);
			
			trackRequestedUrl = GetClickUrl(providerUpper, adType, promotedApp, variant, creative, PMActivityTracker.CheckImpressionCount(promotedApp, impressionType));
		}
		else
		{
            trackRequestedUrl = GetClickUrl(providerUpper, adType, promotedApp, variant, creative, providerImpressionCounter[provider]);
		}
		
		StartCoroutine(MakeRequestCoroutine(trackRequestedUrl));
	}
	
	/// <summary>
	/// Video and every other type not listed map to PMImpressionType.all.
	/// </summary>
	private PMImpressionType TranslatePMAdType(PMAdType adType)
	{
		PMImpressionType impressionType;
		
		if(adType == PMAdType.banner)
		{
			impressionType = PMImpressionType.cross_promo_banner;
		}
		else if(adType == PMAdType.interstitial)
		{
			impressionType = PMImpressionType.cross_promo_interstitial;
		}
		else if(adType == PMAdType.interactive_icon)
		{
			impressionType = PMImpressionType.interactive_icon;
		}
		else
		{
			impressionType = PMImpressionType.all;
		}
		
		return impressionType;
	}
	
	IEnumerator MakeRequestCoroutine(string url)
	{
		WWW www = null;

		// C# forbids yield return inside a try with a catch, so only construction is guarded. A
		// failed construction is logged and nothing is sent.
		try
        {
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("PMAdTracker :: MakeRequestCoroutine :: " + url);
            }

			www = new WWW(url);
		}
		catch
		{
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("PMAdTracker :: MakeRequestCoroutine :: catch error");
            }
			www = null;
		}

		if(www != null)
        {
            if (PMLogger.DEBUG)
            {
                PMLogger.Log("PMAdTracker :: MakeRequestCoroutine :: yield www");
            }

	        yield return www;

			// Failures are only logged, with no retry. The message says install for every request
			// type.
			if(www.isDone == false || www.error != null)
			{
                if (PMLogger.DEBUG)
                {
                    PMLogger.Log("PMAdTracker :: MakeRequestCoroutine :: error to send install to server :: " + www.error);
                }
			}

			// Disposed only after the request finishes, and only when one was created.
			www.Dispose();
		}
	}
	
	/// <summary>
	/// Types not listed map to an empty string, so the URL carries "Type=" with no value.
	/// </summary>
	private string AdTypeToString(PMAdType adType)
	{
		if(adType == PMAdType.interstitial)
		{
			return "in";
		}
		else if(adType == PMAdType.banner)
		{
			return "bn";
		}
		else if(adType == PMAdType.interactive_icon)
		{
			return "ii";
		}
		else if(adType == PMAdType.video)
		{
			return "vi";
		}
		else
		{
			return string.Empty;
		}
	}
	// end ad tracker
	
}
