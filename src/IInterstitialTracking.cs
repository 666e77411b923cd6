/// <summary>
/// Interstitial tracking events for requests, cache success or failure, clicks and display; the
/// request event carries two strings.
/// </summary>
public interface IInterstitialTracking
{
	event AdActionDoubleString GetInterstitialRequestEvent;

	event AdActionString InterstitialCachedSuccessfulEvent;

	event AdActionString InterstitialCachedFailEvent;

	event AdActionString InterstitialClickedEvent;

	event AdActionString InterstitialDisplayEvent;
}
