/// <summary>
/// Ad placements: bottom or top banner, or full screen; BannerBottom is the default.
/// </summary>
public enum FlurryAdPlacement
{
	BannerBottom = 0,
	BannerTop = 1,
	FullScreen = 2
}
