/*
 * Stands in for an in-app purchase store on standalone macOS, forwarding outcomes to subscribers
 * through events. Purchases are recorded locally in PlayerPrefs under a hash of the product key,
 * where a value above zero means unlocked. Product keys map to store identifiers through
 * PluginManager local parameters, in both directions. Store initialization and restore report
 * failure unless isStandaloneOSX is true. Initialize resets state and may reparent the object.
 */
using UnityEngine;
using BRANODEX.Utils;

public class MacOSStoreKitProvider : MonoBehaviour
{
	#region Events

	public event AdActionString PurchaseSucesfullEvent;
	public event AdActionString PurchaseFailEvent;

	public event AdAction RestoreInappsSuccessfullEvent;
	public event AdAction RestoreInappsFailEvent;

	public event AdAction FalseBackFromBackgroundEvent;

	public event AdAction InitInappsSuccessfullEvent;
	public event AdAction InitInappsFailEvent;

	public event AdAction DisableAllTouchesEvent;
	public event AdAction EnableAllTouchesEvent;

	/// <summary>
	/// Each On method below checks for subscribers first, so raising an event with no listeners
	/// does nothing.
	/// </summary>
	void OnDisableAllTouches()
	{
		if (DisableAllTouchesEvent != null)
			DisableAllTouchesEvent();
	}

	void OnEnableAllTouches()
	{
		if (EnableAllTouchesEvent != null)
			EnableAllTouchesEvent();
	}

	void OnInitInappsSuccessfull()
	{
		if (PMLogger.DEBUG)
			PMLogger.Log("MacOSStoreKitProvider.OnInitInappsSuccessfull");
		if (InitInappsSuccessfullEvent != null)
			InitInappsSuccessfullEvent();
	}

	void OnInitInappsFail()
	{
		if (PMLogger.DEBUG)
			PMLogger.Log("MacOSStoreKitProvider.OnInitInappsFail");
		if (InitInappsFailEvent != null)
			InitInappsFailEvent();
	}

	void OnFalseBackFromBackground()
	{
		if (FalseBackFromBackgroundEvent != null)
			FalseBackFromBackgroundEvent();
	}

	protected void OnPurchaseSuccessful(string key)
	{
		if (PurchaseSucesfullEvent != null)
			PurchaseSucesfullEvent(key);
	}

	protected void OnPurchaseFail(string key)
	{
		if (PurchaseFailEvent != null)
			PurchaseFailEvent(key);
	}

	protected void OnRestoreInappsSuccesssfull()
	{
		if (RestoreInappsSuccessfullEvent != null)
			RestoreInappsSuccessfullEvent();
	}

	protected void OnRestoreInappsFail()
	{
		if (RestoreInappsFailEvent != null)
			RestoreInappsFailEvent();
	}
	#endregion
	/// <summary>
	/// Set during a purchase or restore, so that pausing the app can be reported as a
	/// FalseBackFromBackground.
	/// </summary>
	bool purchaseInProgress = false;

	bool restoreInProgress = false;

	bool isStandaloneOSX = false;

	/// <summary>
	/// Only a pause while a purchase or restore is in progress raises FalseBackFromBackground, and
	/// resuming raises nothing.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			if (purchaseInProgress || restoreInProgress)
				OnFalseBackFromBackground();
		}
	}
	#region Init

	// To choose where prefs hierarchy will be placed in
	public void Initialize(Transform parent)
	{
		// Resets isStandaloneOSX and purchaseInProgress but leaves restoreInProgress as it was. A
		// null parent keeps the current parent.
		isStandaloneOSX = false;
		if (parent != null)
		{
			transform.parent = parent;
		}
		purchaseInProgress = false;
	}
	public void Initialize()
	{
		Initialize(null);
	}

	#endregion

	/// <summary>
	/// Turns a store identifier back into its product key for listeners. If no key matches, the raw
	/// identifier is passed on instead.
	/// </summary>
	void PurchaseFail(string inapp)
	{
		purchaseInProgress = false;
		string key;
		if (TryGetInappKey(inapp, out key))
		{
			OnPurchaseFail(key);
		}
		else
		{
			OnPurchaseFail(inapp);
		}
	}

	void RestoreFail(string info)
	{
		if (PMLogger.DEBUG)
			PMLogger.Log("RestoreFail: " + info);
		restoreInProgress = false;
		OnRestoreInappsFail();
	}

	void RestoreSuccessfull()
	{
		restoreInProgress = false;
		OnRestoreInappsSuccesssfull();
	}

	#region Control Panel API

	/// <summary>
	/// Without isStandaloneOSX, only the failure event is raised. Otherwise each key is resolved in
	/// order, and the loop stops at the first missing one, so for keys a and b with b missing, only
	/// a is logged.
	/// </summary>
	public void InitInapps(string[] keys)
	{
		if (!isStandaloneOSX)
		{
			OnInitInappsFail();
			return;
		}
		string[] inapps = new string[keys.Length];
		for (int i = 0; i < keys.Length; i++)
		{
			if (TryGetInapp(keys[i], out inapps[i]))
			{
				if (PMLogger.DEBUG)
					PMLogger.Log("MacOSStoreKitProvider.InitInapps[" + i + "]: " + inapps[i]);
			}
			else
			{
				return;
			}
		}
	}

	public void BuyInapp(string key)
	{

	}

	/// <summary>
	/// Looks up the hashed key with a default of 0, so a product that was never unlocked reads as
	/// not bought.
	/// </summary>
	public bool IsInappBought(string key)
	{
		if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) > 0)
			return true;

		return false;
	}

	/// <summary>
	/// Outside standalone macOS, failure is reported at once through RestoreFail, which clears
	/// restoreInProgress.
	/// </summary>
	public void RestoreInapps()
	{
		if (!isStandaloneOSX)
		{
			RestoreFail("RestoreInapps NOT IMPLEMENTED in EDITOR");
			return;
		}
		restoreInProgress = true;
	}

	public void DisplayAppInStore(string appId)
	{
		// The event is raised before Application.OpenURL, so listeners hear of it before the store
		// page is opened.
		OnFalseBackFromBackground();
		Application.OpenURL("https://itunes.apple.com/app/id" + appId);
	}

	public void DisplayAppInStore(string appId, string banner)
	{
		DisplayAppInStore(appId);
	}
	#endregion
	#region Local API

	/// <summary>
	/// Only keys with a non-empty local parameter can be unlocked. The flag is set to 1 and success
	/// is raised only if it was 0, so a repeat unlock just logs.
	/// </summary>
	public void UnlockInapp(string key)
	{
		if (PluginManager.GetLocalParameter(key) != string.Empty)
		{
			if (PMLogger.DEBUG)
				PMLogger.Log("StoreKitProvider Unlock inapp: " + key);
			if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) == 0)
			{
				PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);
				OnPurchaseSuccessful(key);
			}
			else
			{
				if (PMLogger.DEBUG)
					PMLogger.Log("StoreKitProvider inapp " + key + " is already unlocked");
			}
		}
		else
		{
			if (PMLogger.DEBUG)
				PMLogger.Log("StoreKitProvider can't Unlock inapp: " + key);
		}
	}

	/// <summary>
	/// Sets the stored flag back to 0, so IsInappBought returns false and a later UnlockInapp
	/// raises success again.
	/// </summary>
	public void DisableInappUnlocking(string key)
	{
		PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 0);
	}

	bool TryGetInapp(string key, out string inapp)
	{
		inapp = PluginManager.GetLocalParameter(key);
		// Null and empty values both count as missing.
		if (inapp == null || inapp.Length < 1)
		{
			if (PMLogger.DEBUG)
				PMLogger.Log("Plugin Manager doesn't have inapp with key = '" + key + "' in file with local parameters, please add this tag to local parameters file");
			return false;
		}
		return true;
	}

	bool TryGetInappKey(string inapp, out string key)
	{
		// This reverse lookup treats only null as missing, unlike TryGetInapp.
		key = PluginManager.GetLocalParameterKey(inapp);
		if (key == null)
		{
			if (PMLogger.DEBUG)
				PMLogger.Log("Plugin Manager doesn't have inapp = '" + inapp + "' in file with local parameters, please add this tag to local parameters file");
			return false;
		}
		return true;
	}
	/// <summary>
	/// Gives an empty price and an empty symbol for every key.
	/// </summary>
	public string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
	{
		priceSymbol = string.Empty;
		return string.Empty;
	}

	#endregion
}
