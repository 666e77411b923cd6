// Stand-in for the Windows Store bridge: the native side of WSAStoreProvider. No store is reached and nothing is ever paid:
// InitInapps succeeds, BuyIAP answers failed, RestoreIAPs finds nothing, prices are empty.
using System;

public static class WSAStoreConnector
{
	public static Action<string> buyIAPSucess;
	public static Action<string> buyIAPFailed;
	public static Action initializeIAPSuccess;
	public static Action initializeIAPFailed;
	public static Action restoreIAPSuccess;
	public static Action restoreIAPFailed;

	public static string lastFormattedCurrency = string.Empty;
	public static string lastFormattedPrice = string.Empty;

	public static void InitInapps()
	{
		if (initializeIAPSuccess != null)
			initializeIAPSuccess();
	}

	/// <summary>
	/// Unpaid: every purchase fails.
	/// </summary>
	public static void BuyIAP(string inapp)
	{
		if (buyIAPFailed != null)
			buyIAPFailed(inapp);
	}

	/// <summary>
	/// Nothing was bought, so nothing is restored.
	/// </summary>
	public static void RestoreIAPs()
	{
		if (restoreIAPSuccess != null)
			restoreIAPSuccess();
	}

	public static void GetIAPPrice(string inapp, bool priceSymbolInCurrencyCode)
	{
		lastFormattedCurrency = string.Empty;
		lastFormattedPrice = string.Empty;
	}
}
