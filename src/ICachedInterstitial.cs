/// <summary>
/// Interstitial caching: request a cache for a variant, then check whether it is ready.
/// </summary>
public interface ICachedInterstitial
{
	void CacheInterstitial(string variant);

	bool IsInterstitialCached();
}
