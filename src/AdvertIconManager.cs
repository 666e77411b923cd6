using UnityEngine;

/// <summary>
/// Ad icons shown on menu screens: the promoted apps of the ad network's more-games list (PMMGAppList),
/// handed to the interactive icons placed in a scene (a PMInteractiveIconController with a scene icon
/// number), the n-th icon showing the n-th app.
/// </summary>
public class AdvertIconManager
{
	static AdvertIconManager instance;

	public static AdvertIconManager Instance
	{
		get { return instance ?? (instance = new AdvertIconManager()); }
	}

	public bool IconsAvailable()
	{
		return PMMGAppList.mgAppList != null && PMMGAppList.mgAppList.Count > 0;
	}

	/// <summary>
	/// Gives each scene icon that has none the promoted app of its number.
	/// </summary>
	public void RegisterSceneInteractiveIcons()
	{
		if (!IconsAvailable())
		{
			return;
		}
		foreach (GameObjectAnimationPMGUI place in Object.FindObjectsOfType<GameObjectAnimationPMGUI>())
		{
			PMInteractiveIconController controller = place.GetComponent<PMInteractiveIconController>();
			if (controller != null && controller.InteractiveIcon == null && place.sceneIconId >= 0)
			{
				PMInteractiveIcon icon = new PMInteractiveIcon();
				icon.appId = PMMGAppList.mgAppList[place.sceneIconId % PMMGAppList.mgAppList.Count].appId;
				controller.InteractiveIcon = icon;
				PMActivityTracker.TrackAppImpression(icon.appId, PMImpressionType.interactive_icon);
				PlatformPluginManager.Instance.Track(tracker => tracker.TrackDisplay("II", PMAdType.interactive_icon, icon.appId, "scene", string.Empty));
			}
		}
	}

	/// <summary>
	/// Whether the screen's shape fits the variant: 16x9 for wide screens (ratio 1.6 and more),
	/// 4x3 for the others, Aspect_Any for all.
	/// </summary>
	public bool ScreenVariantMatch(AdIconScreenVariant variant)
	{
		float ratio = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Max(1, Mathf.Min(Screen.width, Screen.height));
		switch (variant)
		{
			case AdIconScreenVariant.Aspect_16x9:
				return ratio >= 1.6f;
			case AdIconScreenVariant.Aspect_4x3:
				return ratio < 1.6f;
			default:
				return true;
		}
	}
}
