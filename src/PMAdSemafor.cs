/*
 * Tracks failures per ad tag, each as a count plus the real time of the last one, and blocks a tag
 * once its count reaches the retry limit until the ban time passes. Both limits are reloaded from
 * remote parameters on every configuration change.
 */
using System.Collections.Generic;
using UnityEngine;

public class PMAdSemafor {

	private Dictionary<string, PMPair<int, float>> adFailCounter;
	
	private string adType;
	
	public PMAdSemafor (string adType, int adMaxTry):this(adType)
	{
		// The chained constructor runs first, so this limit replaces any remote value read there,
		// but a later configuration change overwrites it again.
		this.adBanMaxTry = adMaxTry;
	}

	public PMAdSemafor (string adType) {
		
		this.adType = adType;
		
		adFailCounter = new Dictionary<string, PMPair<int, float>>();
		
		if(PluginManager.IsPluginManagerReady)
			SetConfiguration();
		
		PlatformPluginManager.ConfigurationWasChangedEvent += SetConfiguration;
	}
	
	private void SetConfiguration()
	{
		// An empty parameter keeps the current limit; a non-numeric one makes TryParse write 0, so
		// the default is restored.
		if(PluginManager.GetRemoteParameter ("PM_" + adType + "_BAN_TRY") != string.Empty && !int.TryParse(PluginManager.GetRemoteParameter ("PM_" + adType + "_BAN_TRY"), out adBanMaxTry))
			adBanMaxTry = 2;
		
		if(PluginManager.GetRemoteParameter ("PM_" + adType + "_BAN_TIME") != string.Empty && !float.TryParse(PluginManager.GetRemoteParameter ("PM_" + adType + "_BAN_TIME"), out adBanMaxTime))
			adBanMaxTime = 15f;
		
	}


	
	private int adBanMaxTry = 2;
	private float adBanMaxTime = 15f;
	
	
	
	
	public void UnBanAd(string adTag)
	{
		if(adFailCounter.ContainsKey(adTag))
		{
			adFailCounter.Remove(adTag);
		}
	}
	
	public void BanAd(string adTag)
	{
		if(adFailCounter.ContainsKey(adTag))
		{
			adFailCounter[adTag].Key++;
			adFailCounter[adTag].Value = Time.realtimeSinceStartup;
		}else
		{
			adFailCounter.Add(adTag, new PMPair<int, float>(1, Time.realtimeSinceStartup));
		}
	}

	/// <summary>
	/// Each check below the limit counts as another try: with limit 2, one BanAd followed by a
	/// check raises the count to 2 and passes; later checks block until 15 s pass, then the tag is
	/// removed.
	/// </summary>
	public bool IsAdBanned(string adTag)
	{
		
		if(adFailCounter.ContainsKey(adTag))
		{			
			if(adFailCounter[adTag].Key < adBanMaxTry)
			{
				adFailCounter[adTag].Key++;
				adFailCounter[adTag].Value = Time.realtimeSinceStartup;
				return false;
			}
			else if((Time.realtimeSinceStartup - adFailCounter[adTag].Value) > adBanMaxTime)
			{
				adFailCounter.Remove(adTag);
				return false;
			}
			else
				return true;
		}
		
		return false;
	}
	
	
}
