/*
 * Relays ad lifecycle callbacks for interstitial, banner and video ads as C# events. Each public
 * handler takes one string, logs when PMLogger.DEBUG is set and, for most callbacks, raises a
 * matching parameterless AdAction event if anyone has subscribed. The string is written to the log
 * only by the failure handlers. The interstitial and video Will* handlers only log and raise
 * nothing, so display and dismissal reach subscribers only through the Did* callbacks, and leaving
 * the application does not reach them at all. A small method-only marker attribute at the end
 * carries no data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

    public class AOLManager : MonoBehaviour
    {

        #region Interstitial Events

        /// <summary>
        /// Subscribers receive no arguments, so a handler cannot tell which error caused a failure;
        /// the text is only in the log.
        /// </summary>
        public event AdAction AOLInterstitialLoadSuccesEvent;
        public event AdAction AOLInterstitialLoadFailEvent;
        public event AdAction AOLInterstitialAdDidDisplayEvent;


        public event AdAction AOLInterstitialShowDidFailWithError;
        public event AdAction AOLInterstitialAdTappedEvent;
        /// <summary>
        /// Raised from InterstitialAdDidDismiss when an interstitial closes; the video counterpart
        /// is AOLVideoEndEvent.
        /// </summary>
        public event AdAction AOLInterstitiaEndEvent;
        

        public void InterstitialAdLoadDidSucceed(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : interstitial Ad Load Did Succeed : ");

            // The null check skips the call when no handler is attached, because invoking an event
            // with no subscribers throws NullReferenceException. The same guard comes before every
            // raise below.
            if (AOLInterstitialLoadSuccesEvent != null)
                AOLInterstitialLoadSuccesEvent();
        }

        public void InterstitialAdLoadDidFail(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : interstitial Ad Load Did Fail : " + error);

            if (AOLInterstitialLoadFailEvent != null)
                AOLInterstitialLoadFailEvent();
        }

        /// <summary>
        /// Logs only; subscribers hear about the display later, from InterstitialAdDidDisplay.
        /// </summary>
        public void InterstitialAdWillDisplay(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Interstitial Ad Will Display");

        }

        /// <summary>
        /// Show failures have their own event, separate from AOLInterstitialLoadFailEvent, so a
        /// handler can tell a failed load from an ad that loaded but could not be shown.
        /// </summary>
        public void InterstitialAdShowDidFail(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Interstitial Ad Show Did Fail : " + error);

            if (AOLInterstitialShowDidFailWithError != null)
                AOLInterstitialShowDidFailWithError();
        }

        public void InterstitialAdDidDisplay(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Interstitial Ad Did Display");

            if (AOLInterstitialAdDidDisplayEvent != null)
                AOLInterstitialAdDidDisplayEvent();
        }

        /// <summary>
        /// Logs only; AOLInterstitiaEndEvent waits for InterstitialAdDidDismiss.
        /// </summary>
        public void InterstitialAdWillDismiss(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Interstitial Ad Will Dismiss");


        }

        public void InterstitialAdDidDismiss(string error)
        {
            
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Interstitial Ad Did Dismiss");

            if (AOLInterstitiaEndEvent != null)
                AOLInterstitiaEndEvent();
        }

        public void InterstitialAdTapped(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Interstitial Ad Tapped");

            if (AOLInterstitialAdTappedEvent != null)
                AOLInterstitialAdTappedEvent();
        }

        /// <summary>
        /// Logs only: no event tells subscribers that an interstitial is sending the user out of
        /// the app.
        /// </summary>
        public void InterstitialAdWillLeaveApplication(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Interstitial Ad Will Leave Application");

        }

        #endregion

        #region Banner Events

        /// <summary>
        /// Banner events cover request success and failure, closing and taps; none of them reports
        /// display.
        /// </summary>
        public event AdAction AOLBannerSuccesEvent;
        public event AdAction AOLBannerFailEvent;
        public event AdAction AOLBannerClosedEvent;
        public event AdAction AOLBannerTapped;

        public void InlineAdRequestDidSucceed(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Inline Ad Request Did Succeed");

            if (AOLBannerSuccesEvent != null)
                AOLBannerSuccesEvent();
        }

        public void InlineAdrequestDidFailWithError(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Inline Ad request Did Fail With Error: " + error);

            if (AOLBannerFailEvent != null)
                AOLBannerFailEvent();
        }

        /// <summary>
        /// Raises the same AOLBannerClosedEvent as InlineAdClosed, so a handler runs once for each
        /// of these two callbacks that arrives.
        /// </summary>
        public void InlineAdWillCloseModal(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Inline Ad Will Close Modal");

            if (AOLBannerClosedEvent != null)
                AOLBannerClosedEvent();
        }

        /// <summary>
        /// Second raiser of AOLBannerClosedEvent; see InlineAdWillCloseModal.
        /// </summary>
        public void InlineAdClosed(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Inline Ad Closed");

            if (AOLBannerClosedEvent != null)
                AOLBannerClosedEvent();
        }

        public void InlineAdTapped(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Inline Ad Tapped");

            if (AOLBannerTapped != null)
                AOLBannerTapped();
        }

        #endregion

        #region Video Ad Events

        /// <summary>
        /// Video events mirror the interstitial set one for one, and AOLVideoEndEvent is raised on
        /// dismissal.
        /// </summary>
        public event AdAction AOLVideoLoadSuccesEvent;
        public event AdAction AOLVideoLoadFailEvent;
        public event AdAction AOLVideoAdDidDisplayEvent;
        public event AdAction AOLVideoAdTappedEvent;
        public event AdAction AOLVideoEndEvent;
        public event AdAction AOLVideoShowDidFailWithError;

        public void VideoAdLoadDidSucceed(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : video Ad Load Did Succeed : ");

            if (AOLVideoLoadSuccesEvent != null)
                AOLVideoLoadSuccesEvent();
        }

        public void VideoAdLoadDidFail(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : video Ad Load Did Fail : " + error);

            if (AOLVideoLoadFailEvent != null)
                AOLVideoLoadFailEvent();
        }

        /// <summary>
        /// As with interstitials, this is kept apart from AOLVideoLoadFailEvent, so load failures
        /// and show failures stay distinguishable.
        /// </summary>
        public void VideoAdShowDidFail(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : Video Ad Show Did Fail : " + error);

            if (AOLVideoShowDidFailWithError != null)
                AOLVideoShowDidFailWithError();
        }

        /// <summary>
        /// Logs only; VideoAdDidDisplay raises the display event.
        /// </summary>
        public void VideoAdWillDisplay(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : video Ad Will Display");


        }

        public void VideoAdDidDisplay(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : video Ad Did Display");

            if (AOLVideoAdDidDisplayEvent != null)
                AOLVideoAdDidDisplayEvent();
        }

        /// <summary>
        /// Logs only; AOLVideoEndEvent comes from VideoAdDidDismiss.
        /// </summary>
        public void VideoAdWillDismiss(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : video Ad Will Dismiss");


        }

        /// <summary>
        /// AOLVideoEndEvent is tied to dismissal; no handler here reports playback completion on
        /// its own.
        /// </summary>
        public void VideoAdDidDismiss(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : video Ad Did Dismiss");

            if (AOLVideoEndEvent != null)
                AOLVideoEndEvent();
        }

        public void VideoAdTapped(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : video Ad Tapped");

            if (AOLVideoAdTappedEvent != null)
                AOLVideoAdTappedEvent();
        }

        /// <summary>
        /// Logs only, like its interstitial counterpart.
        /// </summary>
        public void VideoAdWillLeaveApplication(string error)
        {
            if (BRANODEX.Utils.PMLogger.DEBUG)
                BRANODEX.Utils.PMLogger.Log("AOLManager : video Ad Will Leave Application");

        }

        #endregion
  }

  /// <summary>
  /// Allowed only on methods, at most once each. Ahead-of-time Mono and IL2CPP builds recognise an
  /// attribute with this name on static methods that native code calls back.
  /// </summary>
  [AttributeUsageAttribute(System.AttributeTargets.Method, AllowMultiple = false)]
  public sealed class MonoPInvokeCallbackAttribute : Attribute
  {
    /// <summary>
    /// The Type argument is discarded, so the attribute stores nothing and only marks the method.
    /// </summary>
    public MonoPInvokeCallbackAttribute(Type t) { }
  }
