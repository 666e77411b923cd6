/*
 * Maps rewarded-video callbacks from PMUABinding onto the IVideoAds and IVideoTracking events.
 * Initialize picks the placement name and calls PMUABinding.Init with the first id and the stored
 * consent flag. The public UA methods take string callbacks and turn those for videoPlacement into
 * Video events tagged "UA". ShowVideoForCoin sets isWhileShowingVideo, and UADidFinnish acts on a
 * finish message only while that flag is set and then clears it, so one show is tracked at a time.
 */
using System;
using System.Collections;
using ValvitixExtension;
using UnityEngine;

public class PMUAProvider : MonoBehaviour, IProvider, IVideoAds, IVideoTracking, IConsent
{
    public event AdAction FalseBackFromBackgroundEvent;

    /// <summary>
    /// Read by Initialize, so SetConsent must come before it to change what Init receives;
    /// ChangeConsent also forwards the value after init.
    /// </summary>
    private bool consent;

    private void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
        {
            FalseBackFromBackgroundEvent();
        }
    }

    /// <summary>
    /// Set just before PMUABinding.ShowVideo and cleared by a matching finish message; while set,
    /// further show requests return without doing anything.
    /// </summary>
    private bool isWhileShowingVideo;

    private bool _isProviderEnable = true;

    /// <summary>
    /// Every readiness, start, click and finish check compares against this name.
    /// </summary>
    private string videoPlacement = "videoUnit";

    public void Initialize(Transform parent, string[] ids)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("UnityAds start init");
        }

        if (parent != null)
        {
            transform.parent = parent;
        }

        // A non-empty parameter replaces the default, e.g. "rewarded" makes videoPlacement
        // "rewarded"; an empty one keeps "videoUnit".
        if (PluginManager.GetParameter("UnityAdsVideoPlacement") != string.Empty)
        {
            videoPlacement = PluginManager.GetParameter("UnityAdsVideoPlacement");
        }

        // ids must hold at least one entry: an empty array throws IndexOutOfRangeException here,
        // and a null array throws NullReferenceException.
        PMUABinding.Init(ids[0], consent);

        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("UnityAds end init");
        }
    }

    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }

    public bool IsProviderEnable { get { return _isProviderEnable; } set { _isProviderEnable = value; } }

    /// <summary>
    /// Readiness of any other placement is only logged and raises no event.
    /// </summary>
    public void UAReady(string placement)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("PMUAProvider :: UAReady :: " + placement);
        }

        if (placement == videoPlacement)
        {
            OnVideoCachedSuccessfulEvent("UA");
        }
    }

    /// <summary>
    /// Errors are only logged; no failure event is raised.
    /// </summary>
    public void UADidError(string message)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("PMUAProvider :: UADidError :: " + message);
        }
    }

    public void UADidStart(string placement)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("PMUAProvider :: UADidError :: " + placement);
        }

        if (placement == videoPlacement)
        {
            OnVideoDisplayEvent("UA");
        }
    }

    /// <summary>
    /// The numeric values matter because UADidFinnish casts the parsed integer straight to this
    /// enum.
    /// </summary>
    private enum UnityAdsFinishState
    {
        kUnityAdsFinishStateError = 0,
        kUnityAdsFinishStateSkipped = 1,
        kUnityAdsFinishStateCompleted = 2
    };

    public void UADidFinnish(string message)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("PMUAProvider :: UADidFinnish :: " + message);
        }
        // Expects the placement, "_^_" and a state number, e.g. "videoUnit_^_2" splits into
        // "videoUnit" and "2", so the state is Completed and the reward is 1. A matching message
        // without the separator has no second part, and words[1] throws.
        if (isWhileShowingVideo && message.StartsWith(videoPlacement))
        {
            var words = message.Split("_^_");

            var tmp = 0;

            // Text that is not a number counts as 0, which is reported as a failure.
            if (!int.TryParse(words[1], out tmp))
            {
                tmp = 0;
            }

            var state = (UnityAdsFinishState)tmp;
            if (state == UnityAdsFinishState.kUnityAdsFinishStateError)
            {
                OnFailWhileWathchingVideo();
            }
            else if (state == UnityAdsFinishState.kUnityAdsFinishStateSkipped)
            {
                OnVideoWatchingCaneceled();
            }
            else if (state == UnityAdsFinishState.kUnityAdsFinishStateCompleted)
            {
                OnVideoWatchedWithSuccess(1);
            }
            // Cleared after any matching message, including a state outside 0 to 2 that raises no
            // event.
            isWhileShowingVideo = false;
        }
    }

    public void UADidClick(string placement)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("PMUAProvider :: UADidClick :: " + placement);
        }

        if (placement == videoPlacement)
        {
            OnVideoClickEvent("UA");
        }
    }

    public void UAPlacementStateChanged(string message)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("PMUAProvider :: UAPlacementStateChanged :: " + message);
        }
    }

    public event AdActionInt VideoWatchedWithSuccessEvent;

    public event AdAction FailWhileWathchingVideoEvent;

    public event AdAction VideoWatchingCaneceledEvent;

    private void OnVideoWatchingCaneceled()
    {
        if (VideoWatchingCaneceledEvent != null) VideoWatchingCaneceledEvent();
    }

    private void OnVideoWatchedWithSuccess(int points)
    {
        if (VideoWatchedWithSuccessEvent != null) VideoWatchedWithSuccessEvent(points);
    }

    private void OnFailWhileWathchingVideo()
    {
        if (FailWhileWathchingVideoEvent != null) FailWhileWathchingVideoEvent();
    }

    private bool isVideoEnable = true;

    /// <summary>
    /// Queried from the binding on each call, not cached here.
    /// </summary>
    public bool IsVideoAvailable()
    {
        return PMUABinding.IsVideoReady(videoPlacement);
    }

    public bool IsVideoEnable { get { return isVideoEnable; } set { isVideoEnable = value; } }

    /// <summary>
    /// Empty: readiness comes only through UAReady.
    /// </summary>
    public void CacheVideo(string variant) { }

    public void ShowVideoForCoin(string variant)
    {
        if (isWhileShowingVideo) return;
        if (PMUABinding.IsVideoReady(videoPlacement))
        {
            // The background event and the request report are raised before the flag is set and
            // the ad is shown.
            OnFalseBackFromBackground();
            OnGetVideoRequestEvent("UA", variant);
            isWhileShowingVideo = true;
            PMUABinding.ShowVideo(videoPlacement);
        }
        else
        {
            // A show requested while nothing is ready is reported as a watch failure, not a cache
            // failure.
            StartCoroutine(WaitBeforeVideoFail());
        }
    }

    public PMVideoAvailability Availability
    {
        // Always instant, independent of whether a video is ready.
        get { return PMVideoAvailability.instant; }
    }

    public event AdActionString VideoCachedSuccessfulEvent;

    public event AdActionString VideoCachedFailEvent;

    public event AdActionString VideoClickEvent;

    public event AdActionString VideoDisplayEvent;

    public event AdActionDoubleString GetVideoRequestEvent;

    /// <summary>
    /// Virtual so a subclass can change how each event is reported; every method in this group logs
    /// and then raises its event if anyone subscribed.
    /// </summary>
    protected virtual void OnGetVideoRequestEvent(string providerTag, string variant)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("-----> Reporting OnGetVideoRequestEvent for: " + providerTag);
        }

        if (GetVideoRequestEvent != null)
            GetVideoRequestEvent(providerTag, variant);
    }

    protected virtual void OnVideoCachedSuccessfulEvent(string providerTag)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("-----> Reporting OnVideoCachedSuccessfulEvent for: " + providerTag);
        }

        if (VideoCachedSuccessfulEvent != null)
            VideoCachedSuccessfulEvent(providerTag);
    }

    protected virtual void OnVideoCachedFailEvent(string providerTag)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("-----> Reporting OnVideoCachedFailEvent for: " + providerTag);
        }

        if (VideoCachedFailEvent != null)
            VideoCachedFailEvent(providerTag);
    }

    protected virtual void OnVideoClickEvent(string providerTag)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("-----> Reporting OnVideoClickEvent for: " + providerTag);
        }

        if (VideoClickEvent != null)
            VideoClickEvent(providerTag);
    }

    protected virtual void OnVideoDisplayEvent(string providerTag)
    {
        if (BRANODEX.Utils.PMLogger.DEBUG)
        {
            BRANODEX.Utils.PMLogger.Log("-----> Reporting OnVideoDisplayEvent for: " + providerTag);
        }

        if (VideoDisplayEvent != null)
            VideoDisplayEvent(providerTag);
    }

    /// <summary>
    /// Waiting until the end of the frame raises the failure after ShowVideoForCoin has returned to
    /// its caller; StartCoroutine needs this component's GameObject to be active.
    /// </summary>
    private IEnumerator WaitBeforeVideoFail()
    {
        yield return new WaitForEndOfFrame();
        OnFailWhileWathchingVideo();
    }

    public void SetConsent(bool hasConsent)
    {
        consent = hasConsent;
    }

    /// <summary>
    /// Unlike SetConsent, this also passes the new value to the binding at once.
    /// </summary>
    public void ChangeConsent(bool changeConsent)
    {
        consent = changeConsent;
        PMUABinding.ChangeConsent(consent);
    }
}
