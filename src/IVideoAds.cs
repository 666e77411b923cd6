/// <summary>
/// Rewarded-video contract: cache and show by variant string, and report success with an int, or
/// failure and cancellation, through events. Availability gives instant, after_cache or
/// impossible_to_verify.
/// </summary>
public interface IVideoAds
{
    event AdActionInt VideoWatchedWithSuccessEvent;
    event AdAction FailWhileWathchingVideoEvent;
    event AdAction VideoWatchingCaneceledEvent;

    PMVideoAvailability Availability { get; }

    bool IsVideoAvailable();

    void CacheVideo(string variant);

    void ShowVideoForCoin(string variant);

    bool IsVideoEnable { get; set; }
}
