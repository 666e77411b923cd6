/// <summary>
/// Returned by IVideoAds.Availability. instant is zero and impossible_to_verify is 2.
/// </summary>
public enum PMVideoAvailability
{
    instant = 0,
    after_cache = 1,
    impossible_to_verify = 2
}
