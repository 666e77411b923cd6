/*
 * Checks the plugin layer through the test host: remote config parsing and defaults, saving the
 * config for the next start, failure reporting, the web-tag ad provider, rating, video ad cycles
 * and credits, the menu's video reward button, ad removal, interval actions, sharing and a menu
 * driven by a served config. Most tests write a config file under the persistent data path, create
 * a PluginManager pointed at it and step frames until the static IsPluginManagerReady flag turns
 * true. They then read values through the static accessors on PluginManager and PluginManagerUtil.
 * Static events, PMUABinding.VideoReady and environment variables outlive a test, so tests that
 * change them undo the change in finally blocks.
 */
using System.IO;
using PluginAgents;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	public class PluginsTests : HostTest
	{
		/// <summary>
		/// Builds a fresh PluginManager on its own GameObject and sets configUrl before any frame
		/// runs; tests that need no download pass an empty string.
		/// </summary>
		static PluginManager MakeManager(string url)
		{
			PluginManager manager = new GameObject("PluginManager").AddComponent<PluginManager>();
			manager.configUrl = url;
			return manager;
		}

		/// <summary>
		/// Polls at most 200 times, one frame plus a 5 ms sleep each, so about a second of wall
		/// time plus frame work; on timeout it returns without failing and leaves the check to the
		/// caller.
		/// </summary>
		static void RunUntilReady()
		{
			for (int i = 0; i < 200 && !PluginManager.IsPluginManagerReady; i++)
			{
				Host.RunFrames(1);
				System.Threading.Thread.Sleep(5);
			}
		}

		[Fact]
		public void ARemoteConfigIsReadAndAMalformedValueFallsBackToItsDefault()
		{
			string file = Path.Combine(Application.persistentDataPath, "config.xml");
			// The file holds a float, an upper-case TRUE that must read as true, and a non-numeric
			// value for an int parameter.
			File.WriteAllText(file, "<config><POPUP_TIME_LIMIT>12.5</POPUP_TIME_LIMIT><DISPLAY_BUILD_INFO>TRUE</DISPLAY_BUILD_INFO><VIDEO_AD_ITEM_COUNT_FUEL>oops</VIDEO_AD_ITEM_COUNT_FUEL></config>");
			MakeManager(file);
			// One frame first lets the new component start before readiness is polled.
			Host.RunFrames(1);
			RunUntilReady();
			Assert.True(PluginManager.IsPluginManagerReady);
			Assert.Equal(12.5f, PluginManagerUtil.GetRemoteParameterFloat(RemoteParamName.POPUP_TIME_LIMIT.ToString(), 30f));
			Assert.True(PluginManagerUtil.GetRemoteParamBool(RemoteParamName.DISPLAY_BUILD_INFO));
			// "oops" does not parse as an int, so the default 1 comes back; the next line shows a
			// key that is absent also yields its default, 7.
			Assert.Equal(1, PluginManagerUtil.GetRemoteParameterInt("VIDEO_AD_ITEM_COUNT_FUEL", 1));
			Assert.Equal(7, PluginManagerUtil.GetRemoteParameterInt("MISSING", 7));
			// appId is not in the downloaded file, yet GetParameter still answers it, from the
			// local parameters.
			Assert.Equal("com.parkinggame", PluginManager.GetParameter("appId"));
		}

		[Fact]
		public void ADownloadedConfigIsSavedAndInForceAtTheNextStart()
		{
			string file = Path.Combine(Application.persistentDataPath, "config.xml");
			File.WriteAllText(file, "<config><POPUP_TIME_LIMIT>12.5</POPUP_TIME_LIMIT></config>");
			PluginManager first = MakeManager(file);
			Host.RunFrames(1);
			RunUntilReady();
			// The first manager is destroyed and its file deleted before the second starts, so the
			// value can only come from what the first run saved.
			Object.Destroy(first.gameObject);
			Host.RunFrames(1);
			File.Delete(file);
			// The second manager has no URL and runs no frame, yet the saved value is already
			// readable.
			MakeManager(string.Empty);
			Assert.Equal("12.5", PluginManager.GetRemoteParameter("POPUP_TIME_LIMIT"));
		}

		[Fact]
		public void AFailedDownloadLeavesTheLocalValuesAndReportsFailure()
		{
			bool failed = false;
			// The handler is kept in a local so the finally block can remove it from the static
			// event.
			PMAction onFail = () => failed = true;
			PluginManager.RefreshConfigFailEvent += onFail;
			try
			{
				// This file is never written, so the download fails.
				MakeManager(Path.Combine(Application.persistentDataPath, "missing.xml"));
				Host.RunFrames(1);
				RunUntilReady();
				Assert.True(failed);
				// With nothing downloaded a remote parameter reads as an empty string, while the
				// local appId is still answered.
				Assert.Equal(string.Empty, PluginManager.GetRemoteParameter("POPUP_TIME_LIMIT"));
				Assert.Equal("com.parkinggame", PluginManager.GetLocalParameter("appId"));
			}
			finally { PluginManager.RefreshConfigFailEvent -= onFail; }
		}

		[Fact]
		public void AWebTagThatFailsToLoadIsReportedAndLeavesNoAdOnOffer()
		{
			Start.Scenes.Register();
			Host.LoadScene(ParkingGame.Gameplay.UnitySceneManager.MenuSceneName);
			IOSPMWKTagsProvider provider = new GameObject("WKTags").AddComponent<IOSPMWKTagsProvider>();
			// A fresh parent transform and an empty tag list.
			provider.Initialize(new GameObject("Providers").transform, new string[0]);
			int failures = 0;
			provider.InterstitialCachedFailEvent += tag => failures++;
			provider.VideoCachedFailEvent += tag => failures++;
			// Both cache requests fail and raise their fail events before any frame runs, so the
			// count is already 2.
			provider.CacheInterstitial(string.Empty);
			provider.CacheVideo(string.Empty);
			Assert.Equal(2, failures);
			Assert.False(provider.IsInterstitialCached());
			Assert.False(provider.IsVideoAvailable());
		}

		[Fact]
		public void RatingOpensTheReviewPageOnceThenIsNoLongerOffered()
		{
			MakeManager(string.Empty);
			Host.RunFrames(1);
			Assert.True(PluginManager.CanShowRateThisApp());
			// After one rating CanShowRateThisApp turns false, so rating is offered once.
			SocialAgent.RateThisApp();
			Assert.False(PluginManager.CanShowRateThisApp());
		}

		[Fact]
		public void AVideoAdCycleFailsWhenNoVideoIsAvailableAndEarnsACreditWhenOneIs()
		{
			MakeManager(string.Empty);
			Host.RunFrames(1);
			string outcome = null;
			// outcome holds whichever of the two static events fired last.
			System.Action<VideoAdRequest.VideoAdVariant> failed = v => outcome = "failed";
			System.Action<VideoAdRequest.VideoAdVariant> completed = v => outcome = "completed";
			VideoAdRequest.VideoAdCycleFailed += failed;
			VideoAdRequest.VideoAdCycleCompleted += completed;
			try
			{
				PMUABinding.VideoReady = false;
				Assert.False(VideoAdRequest.IsVideoAdAvailable(VideoAdRequest.VideoAdVariant.CRASH));
				VideoAdRequest.ShowVideoAdOnly(VideoAdRequest.VideoAdVariant.CRASH);
				// With no video ready the failure event arrives within the two frames run here.
				Host.RunFrames(2);
				Assert.Equal("failed", outcome);

				PMUABinding.VideoReady = true;
				int credit = VideoAdRequest.VideoAdCredit;
				// With a video ready, completion is reported without running a frame and the
				// credit rises by one; UseVideoAdCredit takes it back.
				VideoAdRequest.ShowVideoAdOnly(VideoAdRequest.VideoAdVariant.CURRENCY_REWARD_DOUBLE);
				Assert.Equal("completed", outcome);
				Assert.Equal(credit + 1, VideoAdRequest.VideoAdCredit);
				VideoAdRequest.UseVideoAdCredit();
				Assert.Equal(credit, VideoAdRequest.VideoAdCredit);
			}
			finally
			{
				PMUABinding.VideoReady = false;
				VideoAdRequest.VideoAdCycleFailed -= failed;
				VideoAdRequest.VideoAdCycleCompleted -= completed;
			}
		}

		/// <summary>The start's menu with the stand-in ad network's video setting, the application initialized.</summary>
		static void LoadMenuWithVideoAds(string setting)
		{
			// The setting goes into PARKING_VIDEO_ADS before the scene loads; the tests below pass
			// "ready" and null.
			System.Environment.SetEnvironmentVariable("PARKING_VIDEO_ADS", setting);
			Start.Scenes.Register();
			Host.LoadScene(ParkingGame.Gameplay.UnitySceneManager.MenuSceneName);
			Host.RunFrames(2);
			ApplicationInitialization.Initialize();
		}

		[Fact]
		public void TheMenusVideoRewardButtonPlaysAVideoAndGrantsItsCoins()
		{
			try
			{
				LoadMenuWithVideoAds("ready");
				int coins = IAP.StoreManager.Instance.CurrencyCount;
				int credit = VideoAdRequest.VideoAdCredit;
				Tap("VideoRewardButton");
				Host.RunFrames(10);
				// The reward is 50 coins, checked in the store and in the Currency font's text.
				Assert.Equal(coins + 50, IAP.StoreManager.Instance.CurrencyCount);
				Assert.Equal((coins + 50).ToString(), GameObject.Find("Currency").GetComponent<exSpriteFont>().text);
				Assert.Equal(credit, VideoAdRequest.VideoAdCredit);
				Assert.Null(GameObject.Find("VideoAdNotAvailableMenu"));
			}
			finally
			{
				// Clears the variable and the static VideoReady switch so later tests see no
				// video.
				System.Environment.SetEnvironmentVariable("PARKING_VIDEO_ADS", null);
				PMUABinding.VideoReady = false;
			}
		}

		[Fact]
		public void WithoutAVideoTheMenusVideoRewardButtonSaysSoAndGrantsNothing()
		{
			LoadMenuWithVideoAds(null);
			int coins = IAP.StoreManager.Instance.CurrencyCount;
			Tap("VideoRewardButton");
			Host.RunFrames(2);
			Assert.True(GameObject.Find("VideoAdNotAvailableMenu") != null);
			// The OK button closes the notice and returns to the "main" object.
			Tap("VideoAdOkButton");
			Assert.Null(GameObject.Find("VideoAdNotAvailableMenu"));
			Assert.True(GameObject.Find("main") != null);
			Assert.Equal(coins, IAP.StoreManager.Instance.CurrencyCount);
		}

		[Fact]
		public void AdsShowUntilBoughtOff()
		{
			Assert.True(AdManager.ShowAdsCheck());
			// Ads show by default; a DisableAds pref of 1 turns them off.
			RemotePrefsAgent.SetInt(PrefNamesInt.DisableAds.ToString(), 1);
			Assert.False(AdManager.ShowAdsCheck());
		}
			[Fact]
		public void AnIntervalActionFollowsTheRemoteIntervalKeptInThePrefs()
		{
			string file = Path.Combine(Application.persistentDataPath, "config.xml");
			File.WriteAllText(file, "<config><POPUP_TIME_LIMIT>2</POPUP_TIME_LIMIT></config>");
			MakeManager(file);
			Host.RunFrames(1);
			RunUntilReady();
			IntervalAction action = new IntervalAction(PrefNamesInt.CrashCountSincePopup, RemoteParamName.POPUP_TIME_LIMIT, 5);
			// With the served interval 2, the first call is refused and the second allowed, after
			// which the CrashCountSincePopup pref is back at 0.
			Assert.False(action.CanDoAction());
			Assert.True(action.CanDoAction());
			Assert.Equal(0, RemotePrefsAgent.GetInt(PrefNamesInt.CrashCountSincePopup.ToString()));
		}

		[Fact]
		public void SharingPrintsThroughTheNativeShareStandIn()
		{
			MakeManager(string.Empty);
			Host.RunFrames(1);
			StringWriter output = new StringWriter();
			TextWriter previous = System.Console.Out;
			// Console.Out is swapped for a StringWriter to capture printed lines, and put back in
			// finally even if sharing throws.
			System.Console.SetOut(output);
			try
			{
				SocialAgent.OpenSharePanel(Vector3.zero);
			}
			finally { System.Console.SetOut(previous); }
			// The captured output must hold the tracking line, the share panel title and a store
			// link carrying the app id.
			Assert.Contains("AppsFlyer: share tracked", output.ToString());
			Assert.Contains("Share panel (Sharing)", output.ToString());
			Assert.Contains("market://details?id=com.parkinggame", output.ToString());
		}
			[Fact]
		public void TheMenuShowsWhatTheServedConfigSwitchesOnAndItsRateButtonRates()
		{
			string file = Path.Combine(Application.persistentDataPath, "served.xml");
			File.WriteAllText(file, "<config><DISPLAY_BUILD_INFO>TRUE</DISPLAY_BUILD_INFO></config>");
			// PM_CONFIG_URL points the menu's own manager at the served file, so no MakeManager is
			// needed here.
			System.Environment.SetEnvironmentVariable("PM_CONFIG_URL", file);
			try
			{
				Start.Scenes.Register();
				Host.LoadScene(ParkingGame.Gameplay.UnitySceneManager.MenuSceneName);
				RunUntilReady();
				ApplicationInitialization.Initialize();
				Host.RunFrames(1);
				// DISPLAY_BUILD_INFO set to TRUE puts the build info text among the host's GUI
				// texts.
				Assert.Contains(BuildVersionInfo.BuildInfoDataManager.LoadBuildInfo().ToString(), Host.GuiTexts);
				GameObject rate = GameObject.Find("RateButton");
				Assert.True(PluginManager.CanShowRateThisApp());
				// Sends HandlePressed with the button's own Button, as a press would.
				rate.SendMessage("HandlePressed", rate.GetComponent<Button>());
				Assert.False(PluginManager.CanShowRateThisApp());
			}
			finally { System.Environment.SetEnvironmentVariable("PM_CONFIG_URL", null); }
		}
	}
}
