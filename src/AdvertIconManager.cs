using UnityEngine;

/// <summary>
/// Ad icons shown on menu screens. The icons come from the ad network; with none reached there are
/// none, whatever the screen.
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
		return false;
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
