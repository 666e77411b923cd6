/*
 * Describes one provider's settings with a default for every field, and checks that the
 * identifying fields are filled.
 */
using UnityEngine;
using System;

[Serializable]
public class PMProvider
{
	public string tag;
	public string providerName;
	public string className;
	public PMProviderPriority priority;
	public PMProviderType type;
	public string[] keys;
	public string[] alternativeTag;
	public bool enableAds;
	public bool enableVideo;
	public bool enableBanners;
	public bool waitForInit;

	public PMProvider()
	{
		tag = String.Empty;
		providerName = String.Empty;
		className = String.Empty;
		priority = PMProviderPriority.on_idle;
		type = PMProviderType.ad;
		keys = new string[] { };
		alternativeTag = new string[] { };
		waitForInit = false;
		enableAds = true;
		enableVideo = true;
		enableBanners = true;
	}

	public bool HaveAllFields()
	{
		// A freshly constructed instance fails this because the three strings start empty. Empty
		// key arrays pass and only null ones fail, and priority, type and the flags are not
		// checked.
		if (string.IsNullOrEmpty(this.tag)) return false;
		if (string.IsNullOrEmpty(this.providerName)) return false;
		if (string.IsNullOrEmpty(this.className)) return false;
		if (this.keys == null) return false;
		if (this.alternativeTag == null) return false;
		return true;
	}
}
