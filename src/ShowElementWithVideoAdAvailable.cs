/*
 * Shows or hides its game object by whether a video ad of videoAdVariant is available;
 * stateWithVideoAdSupport decides which outcome means active. It queries
 * VideoAdRequest.IsVideoAdAvailable after application initialization and on each later enable.
 * Between those, it applies availability changes pushed for its own variant.
 */
using UnityEngine;

public class ShowElementWithVideoAdAvailable : MonoBehaviour
{
    public bool stateWithVideoAdSupport;
    /// <summary>
    /// Defaults to the CRASH variant; each instance can set its own variant.
    /// </summary>
    public VideoAdRequest.VideoAdVariant videoAdVariant= global::VideoAdRequest.VideoAdVariant.CRASH;

    private void Awake()
    {
        VideoAdRequest.VideoAdAvailabilityChange += HandleVideoAdAvailabilityChange;
        if (ApplicationInitialization.IsInitialized)
        {
            Init();
        }
        else
        {
            ApplicationInitialization.InitializedEvent += Init;
        }
    }

    private void OnEnable()
    {
        if (ApplicationInitialization.IsInitialized)
        {
            SetState();
        }
    }

    private void OnDestroy()
    {
        VideoAdRequest.VideoAdAvailabilityChange -= HandleVideoAdAvailabilityChange;
        ApplicationInitialization.InitializedEvent -= Init;
    }

    private void Init()
    {
        ApplicationInitialization.InitializedEvent -= Init;
        SetState();
    }

    /// <summary>
    /// obj is the new availability. Changes for other variants are ignored, and pushed changes
    /// apply even before initialization because the subscription happens in Awake.
    /// </summary>
    void HandleVideoAdAvailabilityChange(bool obj, VideoAdRequest.VideoAdVariant videoVariant)
    {
        if (videoAdVariant == videoVariant)
        {
            SetState(obj);
        }
    }

    bool DetermineState()
    {
        return VideoAdRequest.IsVideoAdAvailable(videoAdVariant);
    }

    private void SetState()
    {
        SetState(DetermineState());
    }

    private void SetState(bool videoAdsAvailable)
    {
        if (videoAdsAvailable)
        {
            gameObject.SetActive(stateWithVideoAdSupport);
        }
        else
        {
            gameObject.SetActive(!stateWithVideoAdSupport);
        }
    }
}
