/*
 * Bridges in-app purchases between game-side keys and store product ids through
 * WSAStoreConnector's static callbacks. Keys map to product ids through PluginManager's local
 * parameters. A purchase is remembered as PlayerPrefs value 1 under a hash of the key. Initialize
 * points the connector's callbacks at this instance, and the purchase, restore and price calls
 * invoke it on first use; results come back through IAPSucess, IAPFail and the On* methods to the
 * public Action fields.
 */
using System;
using UnityEngine;

public class WSAStoreProvider
{
	public bool initalized;

	public Action<string> iapSucess;
	public Action<string> iapFailed;
	public Action initializeIAPSuccess;
	public Action initializeIAPFailed;
	public Action restoreIAPSuccess;
	public Action restoreIAPFailed;

	public WSAStoreProvider()
	{
	}



	/// <summary>
	/// Plain assignment replaces whatever handlers the connector held, so only the most recently
	/// initialized provider receives results.
	/// </summary>
	public void Initialize()
	{
		WSAStoreConnector.buyIAPSucess = IAPSucess;
		WSAStoreConnector.buyIAPFailed = IAPFail;

		WSAStoreConnector.initializeIAPSuccess = OnInitializeIAPSuccess;
		WSAStoreConnector.initializeIAPFailed = OnInitializeIAPFailed;

		WSAStoreConnector.restoreIAPSuccess = OnRestoreIAPSuccess;
		WSAStoreConnector.restoreIAPFailed = OnRestoreIAPFailed;

		initalized = true;
	}

	public void RestoreIAPSucess()
	{
		if (restoreIAPSuccess != null)
		{
			restoreIAPSuccess();
		};
	}

	public void RestoreIAPFailed()
	{
		if (restoreIAPFailed != null)
		{
			restoreIAPFailed();
		};
	}

	/// <summary>
	/// Only Initialize routes the connector's initialization result to this object, so this call
	/// relies on Initialize having run first.
	/// </summary>
	public void InitializeInApp()
	{
		WSAStoreConnector.InitInapps();
	}

	public void OnInitializeIAPSuccess()
	{
		if (initializeIAPSuccess != null)
		{
			initializeIAPSuccess();
		}
	}

	public void OnInitializeIAPFailed()
	{
		if (initializeIAPFailed != null)
		{
			initializeIAPFailed();
		}
	}

	public void OnRestoreIAPSuccess()
	{
		if (restoreIAPSuccess != null)
		{
			restoreIAPSuccess();
		}
	}

	public void OnRestoreIAPFailed()
	{
		if (restoreIAPFailed != null)
		{
			restoreIAPFailed();
		}
	}

	public void RestoreIAPs()
	{
		if (!initalized)
			Initialize();

		WSAStoreConnector.RestoreIAPs();
	}

	/// <summary>
	/// Reverse lookup from the store's product id to the game key. On success the flag is stored
	/// before iapSucess runs, so IsIAPBought already returns true inside that handler.
	/// </summary>
	public void IAPSucess(string inapp)
	{
		if (!initalized)
			Initialize();

		string key = string.Empty;

		if (TryGetInappKey(inapp, out key))
		{
			PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);

			if(iapSucess != null)
				iapSucess(key);
		}
		else if(BRANODEX.Utils.PMLogger.DEBUG)
			BRANODEX.Utils.PMLogger.Log("Key for IAP not found: " + key);
	}

	public void IAPFail(string inapp)
	{
		if (!initalized)
			Initialize();

		string key = string.Empty;
		
		if (TryGetInappKey(inapp, out key))
		{
			if(iapFailed != null)
				iapFailed(key);
		}
		else if(BRANODEX.Utils.PMLogger.DEBUG)
			BRANODEX.Utils.PMLogger.Log("Key for IAP not found: " + key);
	}

	public void UnlockInapp(string key)
	{
		if (PluginManager.GetLocalParameter(key) != string.Empty)
		{
			if (BRANODEX.Utils.PMLogger.DEBUG)
				BRANODEX.Utils.PMLogger.Log("StoreKitProvider Unlock inapp " + key);

			// Unlocks only while the flag is 0: a first call sets it to 1 and raises iapSucess,
			// and a second call just logs that it is already unlocked.
			if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) == 0)
			{
				PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 1);

				if(iapSucess != null)
					iapSucess(key);
			}
			else if (BRANODEX.Utils.PMLogger.DEBUG)
				BRANODEX.Utils.PMLogger.Log("StoreKitProvider inapp " + key + " is already unlocked");
		}
		else if (BRANODEX.Utils.PMLogger.DEBUG)
			BRANODEX.Utils.PMLogger.Log("StoreKitProvider can't Unlock inapp " + key);

	}

	/// <summary>
	/// Resetting to 0 makes IsIAPBought return false and lets UnlockInapp unlock the item and raise
	/// iapSucess again.
	/// </summary>
	public void DisableInappUnlocking(string key)
	{
		PlayerPrefs.SetInt(FastHash.GenerateFastUniqueHash(key), 0);
	}

	public bool IsIAPBought(string key)
	{
		if (PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) > 0)
			return true;
		else
			return false;
	}

	public void BuyInApp(string key)
	{
		if (!initalized)
			Initialize();
			

		string inapp = string.Empty;
				
		// The outcome does not come back from this call but through the connector callbacks wired
		// in Initialize.
		if (TryGetInapp(key, out inapp))
			WSAStoreConnector.BuyIAP(inapp);
		
		else if(BRANODEX.Utils.PMLogger.DEBUG)
			BRANODEX.Utils.PMLogger.Log("Key for IAP not found: " + key);

	}

	private bool TryGetInapp(string key, out string inapp)
	{
		inapp = PluginManager.GetLocalParameter(key);
		
		if (inapp == null)
		{
			if (BRANODEX.Utils.PMLogger.DEBUG)
				BRANODEX.Utils.PMLogger.Log("Plugin Manager dont have inapp with key=" + key + " in file with local parameters, please add this tag to local parameters file");
			
			return false;
		}
		
		return true;
	}

	private bool TryGetInappKey(string inapp, out string key)
	{
		key = PluginManager.GetLocalParameterKey(inapp);
		
		if (key == null)
		{
			if (BRANODEX.Utils.PMLogger.DEBUG)
				BRANODEX.Utils.PMLogger.Log("Plugin Manager dont have inapp =" + inapp + " in file with local parameters, please add this tag to local parameters file");
			
			return false;
		}
		
		return true;
	}

	public string GetInappPrice(string key, bool getFormattedPrice, bool priceSymbolInCurrencyCode, out string priceSymbol)
	{
		if (!initalized)
			Initialize();

		string inapp = string.Empty;
		
		if (TryGetInapp(key, out inapp))
		{
			// The price is read back from connector fields straight after this call, so
			// GetIAPPrice has to fill them before it returns. For example, price 4.99 and currency
			// USD give "4.99 USD" when getFormattedPrice is set, and "4.99" otherwise.
			WSAStoreConnector.GetIAPPrice(inapp, priceSymbolInCurrencyCode);

			priceSymbol = WSAStoreConnector.lastFormattedCurrency;

			if(getFormattedPrice)
				return WSAStoreConnector.lastFormattedPrice + " " + priceSymbol;
			else
				return WSAStoreConnector.lastFormattedPrice;
		}
		else if (BRANODEX.Utils.PMLogger.DEBUG)
			BRANODEX.Utils.PMLogger.Log("Key for IAP not found: " + key);

		// A missing key yields the price "0" with an empty symbol.
		priceSymbol = String.Empty;
		return "0";

	}
}


public static class WSAUtilities
{
	public static string GetAppVersion()
	{
		// A fixed value, independent of the build.
		return "1.0";
	}
}
