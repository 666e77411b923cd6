using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The publisher plugin layer of the menu: the plugin manager, whose remote config address
		/// comes from the PM_CONFIG_URL setting (an address on this machine, or a file; without it the
		/// local parameters stay in force); the game's build-info label (BuildVersionGUI, drawn with OnGUI)
		/// shown when the remote parameter DISPLAY_BUILD_INFO is TRUE; rate and share buttons, the rate one hidden once rated; and a
		/// VideoRewardButton (WatchVideoAdCondition, then AddCurrencyCommand) that plays a video ad and grants
		/// coins, or opens the VideoAdNotAvailableMenu. The stand-in ad network has a video only with the
		/// setting PARKING_VIDEO_ADS=ready.
		/// </summary>
		static void MenuPlugins(Transform root, Transform managers)
		{
			if (managers != null)
			{
				Make("PluginManager", managers).AddComponent<PluginManager>().configUrl = System.Environment.GetEnvironmentVariable("PM_CONFIG_URL") ?? string.Empty;
				PMUABinding.VideoReady = System.Environment.GetEnvironmentVariable("PARKING_VIDEO_ADS") == "ready";
			}

			GameObject badge = Make("BuildInfoBadge", root, new Vector3(0f, -4.5f, 0f));
			badge.AddComponent<BuildVersionInfo.BuildVersionGUI>();
			ShowElementWithRemoteParameterValue badgeSwitch = badge.AddComponent<ShowElementWithRemoteParameterValue>();
			badgeSwitch.paramName = RemoteParamName.DISPLAY_BUILD_INFO;
			badgeSwitch.targetValue = "TRUE";
			badgeSwitch.stateWithValue = true;

			GameObject rate = MenuUIButton<Button>(root, "RateButton", new Vector3(4f, -3f, 0f));
			rate.AddComponent<RateThisAppCommand>();
			rate.AddComponent<ShowElementWithRateThisAppAvailable>();
			MenuUIButton<Button>(root, "ShareButton", new Vector3(4f, -4f, 0f)).AddComponent<SocialShareCommand>();

			GameObject video = MenuUIButton<ConditionalButton>(root, "VideoRewardButton", new Vector3(7.2f, -4f, 0f));
			video.AddComponent<exSpriteFont>().text = "Watch a video: +" + VideoRewardCoins + " coins";
			video.AddComponent<WatchVideoAdCondition>().popupFailedName = VideoAdNotAvailableMenu;
			video.AddComponent<AddCurrencyCommand>().currencyCount = VideoRewardCoins;
		}

		const int VideoRewardCoins = 50;
		const string VideoAdNotAvailableMenu = "VideoAdNotAvailableMenu";

		/// <summary>
		/// The plugin layer's menu windows, among the menus (called from MenuUI): the popup the video reward
		/// button opens when no video is available, closed by its VideoAdOkButton.
		/// </summary>
		static void MenuPluginsWindows(Transform menus)
		{
			GameObject noVideo = MenuUIWindow(menus, VideoAdNotAvailableMenu, "No video available");
			MenuUIButton<Button>(noVideo.transform, "VideoAdOkButton", new Vector3(0f, 0f, 0f)).AddComponent<MenuBackCommand>();
		}
	}
}
