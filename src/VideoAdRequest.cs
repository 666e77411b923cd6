using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rewarded video cycle: a request shows a video through the video provider (PMUAProvider); a
/// watched video earns one credit, which the requester then uses.
/// </summary>
public class VideoAdRequest
{
	public enum VideoAdVariant
	{
		CURRENCY_REWARD_DOUBLE,
		UNLOCK_LEVEL,
		CRASH
	}

	public static event Action<bool, VideoAdVariant> VideoAdAvailabilityChange;
	public static event Action<VideoAdVariant> VideoAdCycleStarted;
	public static event Action<VideoAdVariant> VideoAdCycleCompleted;
	public static event Action<VideoAdVariant> VideoAdCycleCanceled;
	public static event Action<VideoAdVariant> VideoAdCycleFailed;

	/// <summary>
	/// Videos watched and not yet used to pay for something.
	/// </summary>
	public static int VideoAdCredit { get; private set; }

	static readonly Dictionary<string, VideoAdVariant> videoAdMenus = new Dictionary<string, VideoAdVariant>();
	static PMUAProvider provider;
	static VideoAdVariant currentVariant;

	public static void RegisterVideoAdMenu(string menuName, VideoAdVariant variant)
	{
		videoAdMenus[menuName] = variant;
	}

	public static void RemoveVideoAdMenu(string menuName)
	{
		videoAdMenus.Remove(menuName);
	}

	public static bool IsVideoAdAvailable(VideoAdVariant variant)
	{
		PMUAProvider videoProvider = GetProvider();
		return videoProvider != null && videoProvider.IsVideoEnable && videoProvider.IsVideoAvailable();
	}

	public static void UseVideoAdCredit()
	{
		if (VideoAdCredit > 0)
		{
			VideoAdCredit--;
		}
	}

	/// <summary>
	/// Starts a cycle that ends in exactly one of Completed, Canceled or Failed.
	/// </summary>
	public static void ShowVideoAdOnly(VideoAdVariant variant)
	{
		currentVariant = variant;
		if (VideoAdCycleStarted != null)
		{
			VideoAdCycleStarted(variant);
		}
		PMUAProvider videoProvider = GetProvider();
		if (videoProvider == null)
		{
			HandleFailed();
			return;
		}
		videoProvider.ShowVideoForCoin(variant.ToString());
	}

	/// <summary>
	/// The video provider ("UA") that the platform's plugin manager started; its events are followed
	/// from the first use.
	/// </summary>
	static PMUAProvider GetProvider()
	{
		PMUAProvider current = PlatformPluginManager.GetProvider<PMUAProvider>("UA");
		if (current != null && current != provider)
		{
			provider = current;
			provider.VideoWatchedWithSuccessEvent += HandleWatched;
			provider.VideoWatchingCaneceledEvent += HandleCanceled;
			provider.FailWhileWathchingVideoEvent += HandleFailed;
			provider.VideoCachedSuccessfulEvent += HandleCached;
		}
		return current;
	}

	static void HandleWatched(int points)
	{
		VideoAdCredit += points;
		if (VideoAdCycleCompleted != null)
		{
			VideoAdCycleCompleted(currentVariant);
		}
	}

	static void HandleCanceled()
	{
		if (VideoAdCycleCanceled != null)
		{
			VideoAdCycleCanceled(currentVariant);
		}
	}

	static void HandleFailed()
	{
		if (VideoAdCycleFailed != null)
		{
			VideoAdCycleFailed(currentVariant);
		}
	}

	static void HandleCached(string providerTag)
	{
		if (VideoAdAvailabilityChange == null)
		{
			return;
		}
		foreach (VideoAdVariant variant in Enum.GetValues(typeof(VideoAdVariant)))
		{
			VideoAdAvailabilityChange(true, variant);
		}
	}
}
