using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The publisher plugin layer of the menu: the plugin manager, whose remote config address
		/// is its "xmlUrl" local parameter, the PM_CONFIG_URL setting (an address on this machine, or a file; without it the
		/// local parameters stay in force); rate and share buttons, the rate one hidden once rated; and a
		/// VideoRewardButton (WatchVideoAdCondition, then AddCurrencyCommand) that plays a video ad and grants
		/// coins, or opens the VideoAdNotAvailableMenu. The stand-in ad network has a video only with the
		/// setting PARKING_VIDEO_ADS=ready, and its offer wall earns the player the points PARKING_OFFERWALL_POINTS says.
		/// </summary>
		static void MenuPlugins(Transform root, Transform managers)
		{
			if (managers != null)
			{
				Make("PluginManager", managers).AddComponent<PluginManager>();
				PMUABinding.VideoReady = System.Environment.GetEnvironmentVariable("PARKING_VIDEO_ADS") == "ready";
				int.TryParse(System.Environment.GetEnvironmentVariable("PARKING_OFFERWALL_POINTS"), out PMOfferWallBinding.EarnedPoints);
				// The developers' hidden console (corner taps while the "Shop" window shows), started with the game.
				DevGUITools.Instance.Init();
				PMMoreGamesBinding.Apps = (System.Environment.GetEnvironmentVariable("PARKING_MORE_GAMES") ?? string.Empty).Split(';', System.StringSplitOptions.RemoveEmptyEntries);
			}

			GameObject rate = MenuUIButton<Button>(root, "RateButton", new Vector3(4f, -3f, 0f));
			rate.AddComponent<RateThisAppCommand>();
			rate.AddComponent<ShowElementWithRateThisAppAvailable>();
			MenuUIButton<Button>(root, "ShareButton", new Vector3(4f, -4f, 0f)).AddComponent<SocialShareCommand>();

			// Two ad icons showing the ad network's promoted apps: one touched through the plugin layer's touch
			// source (the GUI camera's DragObserverPMGUI), one placed in the scene and pressed with the mouse messages.
			PluginsIcon(root, "AdIcon", new Vector3(-1.2f, 2.6f, 0f), 0, true);
			PluginsIcon(root, "SceneAdIcon", new Vector3(-1.2f, 2f, 0f), 1, false).AddComponent<PMSceneInteractiveIconButton>();

			GameObject video = MenuUIButton<ConditionalButton>(root, "VideoRewardButton", new Vector3(7.2f, -4f, 0f));
			video.AddComponent<exSpriteFont>().text = "Watch a video: +" + VideoRewardCoins + " coins";
			video.AddComponent<WatchVideoAdCondition>().popupFailedName = VideoAdNotAvailableMenu;
			video.AddComponent<AddCurrencyCommand>().currencyCount = VideoRewardCoins;
		}

		const int VideoRewardCoins = 50;
		const string VideoAdNotAvailableMenu = "VideoAdNotAvailableMenu";

		/// <summary>
		/// The plugin layer's menu windows, among the menus (called from MenuUI): the popup the video reward
		/// button opens when no video is available, closed by its VideoAdOkButton; the "plugins" window that the
		/// main window's PluginsButton opens (more games, offer wall, social, leaderboards, achievements, the
		/// reward code, the consent panel and the "Shop" window, where DevGUITools listens for its corner taps).
		/// </summary>
		static void MenuPluginsWindows(Transform menus)
		{
			GameObject noVideo = MenuUIWindow(menus, VideoAdNotAvailableMenu, "No video available");
			MenuUIButton<Button>(noVideo.transform, "VideoAdOkButton", new Vector3(0f, 0f, 0f)).AddComponent<MenuBackCommand>();

			GameObject opener = PluginsButton(menus.Find("main"), "PluginsButton", new Vector3(0f, 0.75f, 0f));
			opener.GetComponent<BoxCollider>().size = new Vector3(3f, 0.4f, 0.1f);
			opener.AddComponent<OpenMenuCommand>().menuName = "plugins";

			Transform plugins = MenuUIWindow(menus, "plugins", "Extras").transform;
			// Saved closed in the scene: its elements look at what is on offer (more games, the offer wall) when it first opens.
			plugins.gameObject.SetActive(false);
			PluginsButton(plugins, "PluginsBackButton", new Vector3(-4f, -3f, 0f)).AddComponent<MenuBackCommand>();
			GameObject moreGames = PluginsButton(plugins, "MoreGamesButton", new Vector3(3.4f, 3.2f, 0f));
			moreGames.AddComponent<ShowMoreGamesCommand>();
			moreGames.AddComponent<ShowElementWithMoreGamesAvailable>();
			GameObject offerWall = PluginsButton(plugins, "OfferWallButton", new Vector3(3.4f, 2.6f, 0f));
			offerWall.AddComponent<OpenOfferWall>();
			offerWall.AddComponent<ShowElementWithOfferWall>();
			PluginsButton(plugins, "FacebookLikeButton", new Vector3(3.4f, 2f, 0f)).AddComponent<FacebookLikeCommand>();
			PluginsButton(plugins, "TwitterFollowButton", new Vector3(3.4f, 1.4f, 0f)).AddComponent<TwitterFollowCommand>();
			PluginsButton(plugins, "TwitterButton", new Vector3(3.4f, 0.8f, 0f)).AddComponent<OpenTwitterCommand>();
			PluginsButton(plugins, "LinkButton", new Vector3(3.4f, 0.2f, 0f)).AddComponent<OpenURLCommand>().url = "https://parkinggame.example/";
			PluginsButton(plugins, "AppStorePageButton", new Vector3(3.4f, -0.4f, 0f)).AddComponent<OpenAppStorePageCommand>();
			PluginsButton(plugins, "LeaderboardsButton", new Vector3(3.4f, -1f, 0f)).AddComponent<OpenLeaderbordsCommand>();
			PluginsButton(plugins, "AchievementsButton", new Vector3(3.4f, -1.6f, 0f)).AddComponent<ParkingGame.Achievements.OpenAchievementsCommand>();
			PluginsButton(plugins, "RegisterAchievementButton", new Vector3(3.4f, -2.2f, 0f)).AddComponent<ParkingGame.Achievements.RegisterAchievementCommand>();
			// The reward-code button, wired to the plugin layer's prompt as a scene wires a button's event.
			PluginsButton(plugins, "RedeemCodeButton", new Vector3(0f, 0.8f, 0f)).GetComponent<Button>().ButtonUp += button => PMRewardForCode.GetRewardForCode();
			PluginsButton(plugins, "RodoButton", new Vector3(0f, 0.2f, 0f)).AddComponent<RodoCommandButton>();
			PluginsButton(plugins, "ShopButton", new Vector3(0f, -0.4f, 0f)).AddComponent<OpenMenuCommand>().menuName = "Shop";

			// The remote offers for a like or a follow, shown while they are on and not yet taken.
			PluginsOffer(plugins, "FacebookBribe", new Vector3(6f, 2f, 0f), "Like us: a reward!").AddComponent<ShowElementWithFacebookLiked>();
			PluginsOffer(plugins, "TwitterBribe", new Vector3(6f, 1.4f, 0f), "Follow us: a reward!").AddComponent<ShowElementWithTwitterFollowed>();
			PluginsOffer(plugins, "AdsOn", new Vector3(0f, -2.2f, 0f), "Ads: ON").AddComponent<ShowElementWithAds>().stateWithAds = true;
			ShowElementWithVideoAdAvailable videoSwitch = PluginsOffer(plugins, "VideoAdReady", new Vector3(6f, -0.4f, 0f), "Video ready").AddComponent<ShowElementWithVideoAdAvailable>();
			videoSwitch.stateWithVideoAdSupport = true;
			videoSwitch.videoAdVariant = VideoAdRequest.VideoAdVariant.CURRENCY_REWARD_DOUBLE;
			PluginsOffer(plugins, "GameCenter", new Vector3(6f, -1f, 0f), "Leaderboards: signed in").AddComponent<ShowElementWithGameCenterAvailable>();
			PluginsOffer(plugins, "AdIcons", new Vector3(0f, -2.8f, 0f), "Ad icons").AddComponent<ShowElementWithAdIconsAvailable>();

			menus.parent.Find("GUI Camera").gameObject.AddComponent<DragObserverPMGUI>();

			Transform moreGamesWindow = MenuUIWindow(menus, ValvitixMoreGamesWindowManager.WindowName, "More games").transform;
			PluginsButton(moreGamesWindow, "MoreGamesBackButton", new Vector3(-4f, -3f, 0f)).AddComponent<MenuBackCommand>();
			for (int i = 0; i < 3; i++)
			{
				MoreGamesTile(moreGamesWindow, "MoreGamesApp" + i, new Vector3(-3f + 3f * i, 1f, 0f));
			}

			Transform shop = MenuUIWindow(menus, "Shop", "Shop").transform;
			PluginsButton(shop, "ShopBackButton", new Vector3(-4f, -3f, 0f)).AddComponent<MenuBackCommand>();
		}

		/// <summary>A button of the plugin layer, labelled with its name.</summary>
		static GameObject PluginsButton(Transform parent, string name, Vector3 position)
		{
			GameObject button = MenuUIButton<Button>(parent, name, position);
			button.GetComponent<BoxCollider>().size = new Vector3(1.6f, 0.5f, 0.1f);
			button.AddComponent<exSpriteFont>().text = name.Replace("Button", string.Empty);
			return button;
		}

		/// <summary>
		/// An interactive ad icon (scene icon number id) whose child, returned, is the touched picture; its
		/// touch target takes touches when touched is set.
		/// </summary>
		static GameObject PluginsIcon(Transform parent, string name, Vector3 position, int id, bool touched)
		{
			GameObject icon = Make(name, parent, position);
			icon.AddComponent<GameObjectAnimationPMGUI>().sceneIconId = id;
			GameObject picture = Make(name + "Picture", icon.transform);
			picture.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.5f, 0.1f);
			picture.AddComponent<exSpriteFont>().text = name;
			ObserverColliderPMGUI target = picture.AddComponent<ObserverColliderPMGUI>();
			target.enabled = touched;
			icon.AddComponent<PMInteractiveIconController>().colliderPMGUI = target;
			return picture;
		}

		/// <summary>
		/// A tile of the more-games window (the window's app prefab): its frame holds the installed and not-installed
		/// marks, the rating stars (five empty, five filled), the app's icon and name.
		/// </summary>
		static void MoreGamesTile(Transform window, string name, Vector3 position)
		{
			GameObject tile = Make(name, window, position);
			Transform frame = Make("Frame", tile.transform).transform;
			Make("HasApp", frame);
			Make("DontHaveApp", frame);
			Transform stars = Make("Stars", frame).transform;
			for (int i = 0; i < 10; i++)
			{
				Make("Star" + i, stars).AddComponent<UnityEngine.UI.Image>();
			}
			UnityEngine.UI.RawImage icon = Make(name + "Icon", frame).AddComponent<UnityEngine.UI.RawImage>();
			icon.enabled = false;
			UnityEngine.UI.Text title = Make(name + "Name", frame, new Vector3(0f, -0.8f, 0f)).AddComponent<UnityEngine.UI.Text>();
			BRANODEX.MoreGames.AppIcon appIcon = tile.AddComponent<BRANODEX.MoreGames.AppIcon>();
			appIcon.icon = icon;
			appIcon.appName = title;
		}

		/// <summary>A text that a ShowElementWith… component shows or hides.</summary>
		static GameObject PluginsOffer(Transform parent, string name, Vector3 position, string text)
		{
			GameObject offer = Make(name, parent, position);
			offer.AddComponent<exSpriteFont>().text = text;
			return offer;
		}
	}
}
