/*
 * Relays the five interstitial video callbacks as C# events, the same way the interstitial half of
 * CrossPromoAdsManager does, but as a separate component. Each method logs when PMLogger.DEBUG is
 * set, then raises its parameterless event if anything subscribed. Log messages match
 * CrossPromoAdsManager's word for word, so the logs alone cannot tell which component handled a
 * callback.
 */
using UnityEngine;
using BRANODEX.Utils;

public class CrossPromoInterstitialVideoAdsManager : MonoBehaviour {

	/// <summary>
	/// Listeners must subscribe on this instance; these events are separate from
	/// CrossPromoAdsManager's events of the same names.
	/// </summary>
	public event AdAction CrossPromoAdsManagerInterstitialVideoClickEvent;
	public event AdAction CrossPromoAdsManagerInterstitialVideoSuccessEvent;
	public event AdAction CrossPromoAdsManagerInterstitialVideoCloseEvent;
	public event AdAction CrossPromoAdsManagerInterstitialVideoFailEvent;
	public event AdAction CrossPromoAdsManagerInterstitialVideoCanceledEvent;

	public void InterstitialVideoClicked(string error)
	{
		if (PMLogger.DEBUG) {
			PMLogger.Log ("CrossPromoAdsManager : CrossPromoAds Interstitial Video Click");
		}

		if (CrossPromoAdsManagerInterstitialVideoClickEvent != null) {
			CrossPromoAdsManagerInterstitialVideoClickEvent ();
		}
	}

	public void InterstitialVideoSuccess(string error)
	{
		if (PMLogger.DEBUG) {
			PMLogger.Log ("CrossPromoAdsManager : CrossPromoAds Interstitial Video Success");
		}

		if (CrossPromoAdsManagerInterstitialVideoSuccessEvent != null) {
			CrossPromoAdsManagerInterstitialVideoSuccessEvent ();
		}
	}

	public void InterstitialVideoClose(string error)
	{
		if (PMLogger.DEBUG) {
			PMLogger.Log ("CrossPromoAdsManager : CrossPromoAds Interstitial Video Close");
		}

		if (CrossPromoAdsManagerInterstitialVideoCloseEvent != null) {
			CrossPromoAdsManagerInterstitialVideoCloseEvent ();
		}
	}

	public void InterstitialVideoFail(string error)
	{
		if (PMLogger.DEBUG) {
			PMLogger.Log ("CrossPromoAdsManager : CrossPromoAds Interstitial Video Fail");
		}

		if (CrossPromoAdsManagerInterstitialVideoFailEvent != null) {
			CrossPromoAdsManagerInterstitialVideoFailEvent ();
		}
	}

	public void InterstitialVideoCanceled(string error)
	{
		if (PMLogger.DEBUG) {
			PMLogger.Log ("CrossPromoAdsManager : CrossPromoAds Interstitial Video Canceled");
		}

		// Without a subscriber nothing is raised and the callback has no effect beyond the
		// optional log line.
		if (CrossPromoAdsManagerInterstitialVideoCanceledEvent != null) {
			CrossPromoAdsManagerInterstitialVideoCanceledEvent ();
		}
	}

}
