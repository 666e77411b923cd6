/*
 * Sets up the Windows Phone plugin manager. Initialize fills local settings through InitParams and
 * then runs the base initialization. Ad setup registers one ads provider under the key "AM" and
 * forwards that provider's end-of-ad event to EndOfAd.
 */
using System.Collections.Generic;
using UnityEngine;

public class WPPluginManager : PlatformPluginManager 
{
	public WPPluginManager (): base()
	{
	}

	public override void Initialize()
	{
		if (BRANODEX.Utils.PMLogger.DEBUG)
			BRANODEX.Utils.PMLogger.Log("initialize windowsPhone");

		// Runs before base.Initialize so the fields it sets are already in place when the base
		// code runs.
		InitParams();
		
		base.Initialize ();
	}

	public override void DisplayAppInStore(string appId, string campaignId, string affiliateId)
	{
		if (BRANODEX.Utils.PMLogger.DEBUG)
			BRANODEX.Utils.PMLogger.Log("DisplayAppInStore NOT IMPLEMENTED FOR WP");
	}
	
	public override void BlockBackFromBackground()
	{
		Debug.Log("BlockBackFromBackground IS NOT IMPLEMENTED FOR FACEBOOK");
	}
	
	private void InitParams()
	{
		// Turns debug logging on for every PMLogger check from here on.
		BRANODEX.Utils.PMLogger.DEBUG = true;
		isLandscape = true;
		xmlUpdateIntervalHours = 2;
		
		PlatformPluginManager.xmlUrl = "http://ftp.config-host.example/dbs/configs/NewPluginManagerTest";

		localParameters = new Dictionary<string, string>();
		localParameters.Add("TEST_INAPP", "RAZ_DWA_TRZY_JESTEM_INAPPEM_JAK TY");
	}

	protected override void InitUtilityProviders()
	{
	}

	protected override void InitAdProviders()
	{
		GameObject adsProvider = new GameObject("ValvitixAdsProvider", typeof(ValvitixAdsProvider));
		
		providers.Add("AM", adsProvider.GetComponent<ValvitixAdsProvider>()); 
		providers["AM"].Initialize(this.transform, null);  	

		(providers["AM"] as IAdsProvider).EndOfAdEvent += EndOfAd;

	}
}
