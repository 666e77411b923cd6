using UnityEngine;

/// <summary>
/// Cross-promotion interstitial videos. The videos come from the publisher's servers, which are not
/// reached: every cache request fails, so no cross-promo video is ever shown, and a show request is
/// answered as cancelled to the video player's callback object, as the native player does.
/// </summary>
public class PMCrossPromoMechanism
{
	static PMCrossPromoMechanism instance;

	public static PMCrossPromoMechanism Instance
	{
		get { return instance ?? (instance = new PMCrossPromoMechanism()); }
	}

	public event PMActionString interstitialVideoCacheSucces;
	public event PMActionString interstitialVideoCacheFailEvent;

	public void CacheInterstitialVideo(string location, string variant)
	{
		Debug.Log("PMCrossPromoMechanism: no cross-promo video for " + location + "/" + variant);
		if (interstitialVideoCacheFailEvent != null)
		{
			interstitialVideoCacheFailEvent(variant);
		}
	}

	public void ShowInterstitialVideo(string variant)
	{
		Debug.Log("PMCrossPromoMechanism: no cross-promo video to show for " + variant);
		CrossPromoInterstitialVideoAdsManager receiver = Object.FindObjectOfType<CrossPromoInterstitialVideoAdsManager>();
		if (receiver != null)
		{
			receiver.StartCoroutine(AnswerCanceled(receiver, variant));
		}
	}

	/// <summary>
	/// The player's answer arrives in a later frame, as a native callback does.
	/// </summary>
	static System.Collections.IEnumerator AnswerCanceled(CrossPromoInterstitialVideoAdsManager receiver, string variant)
	{
		yield return null;
		receiver.InterstitialVideoCanceled(variant);
	}
}
