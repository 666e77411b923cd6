/*
 * Loads the menu scene with the publisher's plugin layer attached and checks what the layer prints
 * to the console and shows on screen. LoadMenu sets PARKING_MORE_GAMES only while the scene loads
 * and ApplicationInitialization runs. Output swaps Console.Out to capture text, and LocalServer
 * answers HTTP on loopback with fixed JSON for the reward-code and country lookups. RunUntil gives
 * background work up to 300 frames. Tests that redirect a static URL or flag restore the previous
 * value in finally.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using PluginAgents;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>The publisher's plugin layer as the start's menu joins it: providers, ads, icons, social, achievements, reward code, consent, tracking.</summary>
	public class PluginLayerTests : HostTest
	{
		static void LoadMenu(string moreGames = null)
		{
			// A null moreGames removes the variable, so a plain LoadMenu() starts with no
			// more-games apps.
			Environment.SetEnvironmentVariable("PARKING_MORE_GAMES", moreGames);
			try
			{
				Start.Scenes.Register();
				Host.LoadScene(ParkingGame.Gameplay.UnitySceneManager.MenuSceneName);
				Host.RunFrames(3);
				ApplicationInitialization.Initialize();
			}
			finally { Environment.SetEnvironmentVariable("PARKING_MORE_GAMES", null); }
		}

		static string Output(Action action)
		{
			StringWriter output = new StringWriter();
			TextWriter previous = Console.Out;
			Console.SetOut(output);
			try { action(); }
			finally { Console.SetOut(previous); }
			return output.ToString();
		}

		/// <summary>A local server that answers every request with the given JSON and counts the requests.</summary>
		sealed class LocalServer : IDisposable
		{
			readonly HttpListener listener = new HttpListener();
			public readonly string Url;
			public int Requests;

			public LocalServer(string json)
			{
				// Picks a port from 20000 to 39999 at random, which lowers the chance that two
				// servers share one. Start throws if the port is already taken.
				int port = 20000 + new System.Random().Next(20000);
				Url = "http://127.0.0.1:" + port;
				listener.Prefixes.Add(Url + "/");
				listener.Start();
				// A background thread serves one request at a time and counts each with
				// Interlocked, because the test thread reads Requests. An HttpListenerException,
				// such as one from a listener closed in Dispose, ends the loop quietly.
				new Thread(() =>
				{
					try
					{
						while (listener.IsListening)
						{
							HttpListenerContext context = listener.GetContext();
							Interlocked.Increment(ref Requests);
							byte[] body = Encoding.UTF8.GetBytes(json);
							context.Response.OutputStream.Write(body, 0, body.Length);
							context.Response.Close();
						}
					}
					catch (HttpListenerException) { }
				}) { IsBackground = true }.Start();
			}

			public void Dispose() { listener.Close(); }
		}

		static void RunUntil(Func<bool> done)
		{
			// Checks done before each frame and sleeps 5 ms between frames so the server thread
			// can answer. It gives up silently after 300 frames and leaves the reporting to the
			// asserts.
			for (int i = 0; i < 300 && !done(); i++)
			{
				Host.RunFrames(1);
				Thread.Sleep(5);
			}
		}

		[Fact]
		public void ThePlatformsProvidersAnswerForTheAdsAndACrossPromoAdGivesTouchesBack()
		{
			LoadMenu();
			Assert.NotNull(PlatformPluginManager.GetProvider<PMUAProvider>("UA"));
			PMCrossPromoIVProvider crossPromo = PlatformPluginManager.GetProvider<PMCrossPromoIVProvider>("AAV");
			Assert.NotNull(PlatformPluginManager.GetProvider<ValvitixAdsProvider>("AM"));
			Assert.False(AdManager.IsMoreGamesAvailable());
			Assert.Contains("AdManager: no more games available", Output(AdManager.ShowMoreGames));
			// Caching on the cross-promo provider leaves nothing cached. ShowAd still returns
			// true, and within two frames it raises one touches-disable and one touches-enable
			// event.
			crossPromo.CacheInterstitial("menu");
			Assert.False(crossPromo.IsInterstitialCached());

			int disabled = 0, enabled = 0;
			crossPromo.TouchesDisableEvent += () => disabled++;
			crossPromo.TouchesEnableEvent += () => enabled++;
			Assert.True(crossPromo.ShowAd("menu"));
			Host.RunFrames(2);
			Assert.Equal(1, disabled);
			Assert.Equal(1, enabled);
		}

		[Fact]
		public void TheAdNetworksAppsReachTheMenusIconsAndAnIconTakesMoreThanOneClick()
		{
			LoadMenu("com.other.app;com.second.app");
			Assert.True(AdManager.IsMoreGamesAvailable());
			Assert.True(AdvertIconManager.Instance.IconsAvailable());
			string clicks = Output(() =>
			{
				Tap("AdIconPicture");
				Tap("AdIconPicture");
				Tap("SceneAdIconPicture");
			});
			// Splitting on the store-page text gives one piece more than the number of matches, so
			// Length - 1 counts the opens. Two taps on the menu icon open the first app twice, and
			// the scene icon opens the second app.
			Assert.Equal(2, clicks.Split("OpenURL: market://details?id=com.other.app").Length - 1);
			Assert.Contains("OpenURL: market://details?id=com.second.app", clicks);
			Assert.Contains("Provider=II&Type=ii&From=com.other.app", clicks);
		}

		[Fact]
		public void TheOfferWallProviderIsStartedSoItsButtonShowsAndOpensTheWall()
		{
			LoadMenu();
			Tap("PluginsButton");
			Assert.Contains("PMOfferWallBinding: offer wall opened: no offers", Output(() => Tap("OfferWallButton")));
		}

		[Fact]
		public void ACurrencyPurchaseWithTooFewCoinsFailsOnAWallWithNoOffersAndTheWallsPointsReachTheCurrency()
		{
			LoadMenu();
			int failed = 0;
			IAP.StoreManager.Instance.CurrencyEarningFail += () => failed++;
			// With zero coins, the first buy tap fails once through CurrencyEarningFail. The next
			// tap collects the offer wall's 120 points, and the third buys 3 hints for 80, leaving
			// 40.
			Tap("BuyHintsButton");
			Host.RunFrames(20);
			Tap("CurrencyBuyButton");
			Assert.Equal(1, failed);
			Assert.Equal(0, IAP.StoreManager.Instance.CurrencyCount);

			// EarnedPoints is static, so the finally block sets it back to 0 for later tests.
			PMOfferWallBinding.EarnedPoints = 120;
			try
			{
				Host.RunFrames(20);
				Tap("CurrencyBuyButton");
			}
			finally { PMOfferWallBinding.EarnedPoints = 0; }
			Assert.Equal(120, IAP.StoreManager.Instance.CurrencyCount);
			Host.RunFrames(20);
			Tap("CurrencyBuyButton");
			Host.RunFrames(2);
			Assert.Equal(3, IAP.StoreManager.Instance.GetGameItemCount(IAP.GameItemID.hint));
			Assert.Equal(40, IAP.StoreManager.Instance.CurrencyCount);
		}

		[Fact]
		public void MoreGamesOpensTheWindowWithATilePerAppAndATileOpensItsStorePage()
		{
			LoadMenu("com.other.app;com.second.app");
			Tap("PluginsButton");
			Tap("MoreGamesButton");
			Assert.Equal("moregames", MenuManager.Instance.CurrentMenu.name);
			Assert.Equal("com.second.app", GameObject.Find("MoreGamesApp1Name").GetComponent<UnityEngine.UI.Text>().text);
			Assert.Null(GameObject.Find("MoreGamesApp2"));
			Assert.Contains("OpenURL: market://details?id=com.second.app", Output(() => Tap("MoreGamesApp1")));
		}

		[Fact]
		public void LikingOpensTheLocalPageAndEndsTheOffer()
		{
			LoadMenu();
			Tap("PluginsButton");
			Assert.Contains("OpenURL: https://facebook.example/parkinggame", Output(() => Tap("FacebookLikeButton")));
			Assert.True(SocialAgent.IsFacebookLiked());
			Assert.Null(GameObject.Find("FacebookBribe"));
		}

		[Fact]
		public void TheGameServiceShowsTheTestAchievementAndARoundsScoreOnItsLevelsBoardAlsoAfterARestart()
		{
			LoadMenu();
			Tap("PluginsButton");
			// The achievement is unlocked from the Extras window, and then a level is played. The
			// board key combines the mode, Normal, the vehicle and the level with the round's
			// final score.
			Assert.Contains("Game service: achievement_Achievement01 unlocked", Output(() => Tap("RegisterAchievementButton")));
			Tap("PluginsBackButton");
			Tap("level1");
			Host.RunSeconds(4.5f);
			DriveTo(19.5f);
			string board = "Career_Normal_Car_level1: " + ParkingGame.Gameplay.GameManager.Instance.Score.finalScore;
			Assert.Contains("Game service leaderboard " + board, Output(() => Tap("LeaderboardButton")));

			// Host.Reset and ResetSettings start a fresh run, so the lines after them show that
			// the service kept the score and the achievement.
			Host.Reset();
			ResetSettings();
			LoadMenu();
			Tap("PluginsButton");
			Assert.Contains("Game service leaderboards: " + board.Replace(":", string.Empty), Output(() => Tap("LeaderboardsButton")));
			Assert.Contains("Game service achievements: achievement_Achievement01 unlocked", Output(() => Tap("AchievementsButton")));
		}

		/// <summary>Redeems a code in the menu's Extras window against a local reward server with the given answer; the requests it got.</summary>
		static int RedeemCode(string answer, Func<bool> done)
		{
			// The reward server URL is a static field. It is pointed at the local server and
			// restored in finally, which runs before using disposes the server, so the request
			// count is read while the server is still open.
			string previous = PMRewardForCode.server;
			using (LocalServer server = new LocalServer(answer))
			{
				try
				{
					PMRewardForCode.server = server.Url;
					LoadMenu();
					Tap("PluginsButton");
					Tap("RedeemCodeButton");
					Host.TypeText("GIFT42");
					RunUntil(done);
					return server.Requests;
				}
				finally { PMRewardForCode.server = previous; }
			}
		}

		[Fact]
		public void ATypedCodeIsSentToTheRewardServerAndAWrongCodeGrantsNothing()
		{
			string failure = null;
			int rewards = 0;
			AdActionString onFail = code => failure = code;
			AdAction<string, int> onReward = (type, count) => rewards++;
			PMRewardForCode.FailToGetRewardEvent += onFail;
			PMRewardForCode.GetRewardSuccessEvent += onReward;
			try
			{
				// Exactly one request reaches the server. WRONG_CODE raises the fail event, grants
				// no reward and shows its own GUI message.
				Assert.Equal(1, RedeemCode("{\"Success\":false,\"Error\":\"WRONG_CODE\"}", () => failure != null));
				Assert.Equal("WRONG_CODE", failure);
				Assert.Equal(0, rewards);
				Assert.Contains("WRONG CODE, PLEASE TRY AGAIN", string.Join(" | ", Host.GuiTexts));
			}
			finally
			{
				PMRewardForCode.FailToGetRewardEvent -= onFail;
				PMRewardForCode.GetRewardSuccessEvent -= onReward;
			}
		}

		[Fact]
		public void AnotherServerErrorEndsTheRedeemWithItsCodeAndAPopup()
		{
			string failure = null;
			AdActionString onFail = code => failure = code;
			PMRewardForCode.FailToGetRewardEvent += onFail;
			try
			{
				RedeemCode("{\"Success\":false,\"Error\":\"TOO_MANY_REQUESTS\"}", () => failure != null);
				// An error code other than WRONG_CODE is passed to the fail event as it is and
				// brings up the general REDEEM ERROR text.
				Assert.Equal("TOO_MANY_REQUESTS", failure);
				Assert.Contains("REDEEM ERROR", string.Join(" | ", Host.GuiTexts));
			}
			finally { PMRewardForCode.FailToGetRewardEvent -= onFail; }
		}

		[Fact]
		public void ARedeemedCodesCoinsReachTheCurrency()
		{
			// Waits until the currency rises above zero. The answer's coins value of 100 is
			// expected to arrive as exactly 100 currency.
			RedeemCode("{\"Success\":true,\"Rewards\":{\"coins\":100}}", () => IAP.StoreManager.Instance.CurrencyCount > 0);
			Assert.Equal(100, IAP.StoreManager.Instance.CurrencyCount);
		}

		/// <summary>Runs the action with the consent check's country lookup answering an EU country.</summary>
		static void InTheEu(Action action)
		{
			// The country lookup URL is static. It is aimed at a local server that answers DE and
			// is restored in finally.
			string previous = BRANODEX.Utils.PMLocalizationManager.geoUrl;
			using (LocalServer server = new LocalServer("{\"country\":\"DE\"}"))
			{
				try
				{
					BRANODEX.Utils.PMLocalizationManager.geoUrl = server.Url + "/geo/me";
					action();
				}
				finally { BRANODEX.Utils.PMLocalizationManager.geoUrl = previous; }
			}
		}

		[Fact]
		public void InTheEuConsentsWaitForThePanelsAnswer()
		{
			InTheEu(() =>
			{
				LoadMenu();
				// After the lookup finishes, the player counts as in the EU and no consent holds
				// until the panel is answered. Declining makes the consents ready while
				// advertising stays refused.
				RunUntil(() => BRANODEX.Utils.PMLocalizationManager.IsReady);
				Assert.True(BRANODEX.Utils.PMLocalizationManager.IsInEu);
				Assert.False(ConsentManager.Instance.ConsentsReady);
				Assert.False(ConsentManager.Instance.HasConsent(ConsentType.analytics));

				Tap("PluginsButton");
				Tap("RodoButton");
				Host.RunFrames(1);
				Host.ClickGui("Decline");
				Host.RunFrames(2);
				Assert.True(ConsentManager.Instance.ConsentsReady);
				Assert.False(ConsentManager.Instance.HasConsent(ConsentType.advertisements));
			});
		}

		[Fact]
		public void TheIconsDisplayReportsWaitForTheConsentsAndAVideosRequestAndDisplayAreReported()
		{
			string reports = null;
			try
			{
				InTheEu(() =>
				{
					// Before consent, the icon display must not be reported. Accepting releases
					// that report, and a video started afterwards is reported first as requested
					// and then as displayed.
					Assert.DoesNotContain("/trackcp/displayed", Output(() =>
					{
						LoadMenu("com.other.app");
						RunUntil(() => BRANODEX.Utils.PMLocalizationManager.IsReady);
					}));
					reports = Output(() =>
					{
						Host.ClickGui("Accept");
						Host.RunFrames(2);
						PMUABinding.VideoReady = true;
						Tap("VideoRewardButton");
					});
				});
			}
			finally { PMUABinding.VideoReady = false; }
			Assert.Matches("/trackcp/displayed\\?r=\\w+&User=&App=com.parkinggame&Platform=android&Geo=\\w+&Provider=II&Ads=com.other.app", reports);
			// Finds the first requested report and checks the displayed report that follows it for
			// the video's fields, which enforces the order requested, then displayed.
			int request = reports.IndexOf("/trackcp/requested?", StringComparison.Ordinal);
			Assert.True(request >= 0);
			Assert.Contains("&Provider=UA&Ads=&Type=vi&Placement=CRASH&Variant=&Repetition=1", reports.Substring(reports.IndexOf("/trackcp/displayed", request, StringComparison.Ordinal)));
		}

		[Fact]
		public void AVideoShownBeforeTheConsentsIsReportedOnceTheTrackerIsSetWithItsFields()
		{
			string before = null, after = null;
			try
			{
				InTheEu(() =>
				{
					LoadMenu();
					RunUntil(() => BRANODEX.Utils.PMLocalizationManager.IsReady);
					PMUABinding.VideoReady = true;
					before = Output(() => Tap("VideoRewardButton"));
					after = Output(() =>
					{
						Host.ClickGui("Accept");
						Host.RunFrames(2);
					});
				});
			}
			finally { PMUABinding.VideoReady = false; }
			// A video shown before consent prints no tracker call. Once Accept is clicked, both
			// its requested and displayed reports go out with its provider, type and placement.
			Assert.DoesNotContain("/trackcp/", before);
			Assert.Matches("/trackcp/requested\\?r=\\w+&User=&App=com.parkinggame&Platform=android&Geo=\\w+&Provider=UA&Ads=&Type=vi&Placement=CRASH&Variant=&Repetition=1", after);
			Assert.Matches("/trackcp/displayed\\?r=\\w+&User=&App=com.parkinggame&Platform=android&Geo=\\w+&Provider=UA&Ads=&Type=vi&Placement=CRASH&Variant=&Repetition=1", after);
		}

		[Fact]
		public void TheFirstInstallReportCarriesTheAppsParameters()
		{
			string output = Output(() =>
			{
				LoadMenu();
				RunUntil(() => BRANODEX.Utils.PMLocalizationManager.IsReady);
				Host.RunFrames(2);
			});
			int install = output.IndexOf("/trackcp/installed?", StringComparison.Ordinal);
			Assert.True(install >= 0);
			// The install report is located by its path and must begin with its r parameter. App
			// and Platform are searched for within the next 200 characters.
			Assert.StartsWith("/trackcp/installed?r=", output.Substring(install));
			Assert.Contains("&App=com.parkinggame&Platform=android", output.Substring(install, 200));
		}

		[Fact]
		public void TheConfigsTrackerSwitchOffSendsNoInstallReport()
		{
			string file = Path.Combine(Application.persistentDataPath, "tracker.xml");
			// A local config file, named through PM_CONFIG_URL, sets the tracker switch to FALSE,
			// and with that switch off no install report may appear.
			File.WriteAllText(file, "<config><PM_AD_TRACKER_URL>http://127.0.0.1</PM_AD_TRACKER_URL><PM_AD_TRACKER_ON>FALSE</PM_AD_TRACKER_ON></config>");
			Environment.SetEnvironmentVariable("PM_CONFIG_URL", file);
			try
			{
				Assert.DoesNotContain("/trackcp/installed?", Output(() =>
				{
					LoadMenu();
					RunUntil(() => BRANODEX.Utils.PMLocalizationManager.IsReady);
					Host.RunFrames(2);
				}));
			}
			finally { Environment.SetEnvironmentVariable("PM_CONFIG_URL", null); }
		}

		[Fact]
		public void CornerTapsOpenThePublishersConsoleWhenTheConfigSwitchesItOnAndItLoadsTheTestConfigBesideTheSetOne()
		{
			string file = Path.Combine(Application.persistentDataPath, "console.xml");
			File.WriteAllText(file, "<config><ENABLE_TEST_GESTURE>true</ENABLE_TEST_GESTURE></config>");
			Environment.SetEnvironmentVariable("PM_CONFIG_URL", file);
			try
			{
				LoadMenu();
				RunUntil(() => PluginManager.IsPluginManagerReady);
				Host.RunFrames(2);
				// Tapping the four corners in turn and then one more corner is the gesture that,
				// with ENABLE_TEST_GESTURE on, opens the console offering Load Test Config.
				foreach (Vector2 corner in new[] { new Vector2(-620f, -340f), new Vector2(620f, -340f), new Vector2(620f, 340f), new Vector2(-620f, 340f), new Vector2(620f, -340f) })
				{
					Start.Program.Tap("Menus", corner);
				}
				Host.RunFrames(1);
				Assert.Contains("Load Test Config", Host.GuiButtons);

				// The test config sits beside the set one with a _Test suffix. Loading it must
				// bring in POPUP_TIME_LIMIT 9 and show REFRESH SUCCESS twice.
				File.WriteAllText(file + "_Test", "<config><ENABLE_TEST_GESTURE>true</ENABLE_TEST_GESTURE><POPUP_TIME_LIMIT>9</POPUP_TIME_LIMIT></config>");
				Host.ClickGui("Load Test Config");
				RunUntil(() => PluginManager.GetRemoteParameter("POPUP_TIME_LIMIT") == "9");
				Assert.Contains("REFRESH SUCCESS | REFRESH SUCCESS", Host.GuiTexts);
			}
			finally { Environment.SetEnvironmentVariable("PM_CONFIG_URL", null); }
		}
	}
}
