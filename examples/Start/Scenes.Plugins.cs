using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The publisher plugin layer of the menu: the plugin manager, whose remote config address
		/// comes from the PM_CONFIG_URL setting (an address on this machine, or a file; without it the
		/// local parameters stay in force); a build-info badge shown when the remote parameter
		/// DISPLAY_BUILD_INFO is TRUE; and rate and share buttons, the rate one hidden once rated.
		/// </summary>
		static void MenuPlugins(Transform root, Transform managers)
		{
			if (managers != null) Make("PluginManager", managers).AddComponent<PluginManager>().configUrl = System.Environment.GetEnvironmentVariable("PM_CONFIG_URL") ?? string.Empty;

			GameObject badge = Make("BuildInfoBadge", root, new Vector3(0f, -4.5f, 0f));
			badge.AddComponent<exSpriteFont>().text = "Build " + Application.version;
			ShowElementWithRemoteParameterValue badgeSwitch = badge.AddComponent<ShowElementWithRemoteParameterValue>();
			badgeSwitch.paramName = RemoteParamName.DISPLAY_BUILD_INFO;
			badgeSwitch.targetValue = "TRUE";
			badgeSwitch.stateWithValue = true;

			GameObject rate = MenuUIButton<Button>(root, "RateButton", new Vector3(4f, -3f, 0f));
			rate.AddComponent<RateThisAppCommand>();
			rate.AddComponent<ShowElementWithRateThisAppAvailable>();
			MenuUIButton<Button>(root, "ShareButton", new Vector3(4f, -4f, 0f)).AddComponent<SocialShareCommand>();
		}
	}
}
