/*
 * Turns ten callback methods into C# events, five for regular videos and five for interstitial
 * videos. Each method logs a fixed message when PMLogger.DEBUG is set, then raises its matching
 * AdAction event with no arguments. Each takes one string and returns void, the shape Unity's
 * UnitySendMessage needs to reach a MonoBehaviour method by name. Code that cares about an outcome
 * subscribes to the matching event on this component. The component keeps no other state, and the
 * methods may be called in any order.
 */
using UnityEngine;
using BRANODEX.Utils;

public class CrossPromoAdsManager : MonoBehaviour {

	/// <summary>
	/// Raised only by the regular-video method of matching name; handlers take no arguments, so the
	/// string given to that method never reaches them.
	/// </summary>
	public event AdAction CrossPromoAdsManagerVideoClickEvent;
	public event AdAction CrossPromoAdsManagerVideoSuccessEvent;
	public event AdAction CrossPromoAdsManagerVideoCloseEvent;
	public event AdAction CrossPromoAdsManagerVideoFailEvent;
	public event AdAction CrossPromoAdsManagerVideoCanceledEvent;

	/// <summary>
	/// The interstitial events mirror the regular-video events one to one, and each is raised only
	/// by the interstitial method of matching name.
	/// </summary>
	public event AdAction CrossPromoAdsManagerInterstitialVideoClickEvent;
	public event AdAction CrossPromoAdsManagerInterstitialVideoSuccessEvent;
	public event AdAction CrossPromoAdsManagerInterstitialVideoCloseEvent;
	public event AdAction CrossPromoAdsManagerInterstitialVideoFailEvent;
	public event AdAction CrossPromoAdsManagerInterstitialVideoCanceledEvent;

	public void VideoClicked(string error)
	{
		// Logging is controlled by the shared PMLogger.DEBUG flag, so the event below is raised
		// whether or not anything is logged.
		if (PMLogger.DEBUG) {
			PMLogger.Log ("CrossPromoAdsManager : CrossPromoAds Video Click");
		}

		// An event with no subscribers is null, so this check keeps the call from throwing a
		// NullReferenceException.
		if (CrossPromoAdsManagerVideoClickEvent != null) {
			CrossPromoAdsManagerVideoClickEvent ();
		}
	}

	public void VideoSuccess(string error)
	{
		if (PMLogger.DEBUG) {
			PMLogger.Log ("CrossPromoAdsManager : CrossPromoAds Video Success");
		}

		if (CrossPromoAdsManagerVideoSuccessEvent != null) {
			CrossPromoAdsManagerVideoSuccessEvent ();
		}
	}

	public void VideoClose(string error)
	{
		if (PMLogger.DEBUG) {
			PMLogger.Log ("CrossPromoAdsManager : CrossPromoAds Video Close");
		}

		if (CrossPromoAdsManagerVideoCloseEvent != null) {
			CrossPromoAdsManagerVideoCloseEvent ();
		}
	}

	public void VideoFail(string error)
	{
		if (PMLogger.DEBUG) {
			PMLogger.Log ("CrossPromoAdsManager : CrossPromoAds Video Fail");
		}

		if (CrossPromoAdsManagerVideoFailEvent != null) {
			CrossPromoAdsManagerVideoFailEvent ();
		}
	}

	public void VideoCanceled(string error)
	{
		if (PMLogger.DEBUG) {
			PMLogger.Log ("CrossPromoAdsManager : CrossPromoAds Video Canceled");
		}

		if (CrossPromoAdsManagerVideoCanceledEvent != null) {
			CrossPromoAdsManagerVideoCanceledEvent ();
		}
	}

	/// <summary>
	/// Interstitial methods follow the same log-then-raise pattern; only the log text and the event
	/// raised differ.
	/// </summary>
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

		// As above, the null check lets this callback arrive before any listener has subscribed
		// without raising an exception.
		if (CrossPromoAdsManagerInterstitialVideoCanceledEvent != null) {
			CrossPromoAdsManagerInterstitialVideoCanceledEvent ();
		}
	}
	   
}
