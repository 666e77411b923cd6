/// <summary>
/// Banner contract: show at a position or hide, with events for clicks, hiding and banners that
/// were not shown.
/// </summary>
public interface IBannerProvider
{
	event AdActionString ClickOnBannerEvent;

	event AdAction BannerHideEvent;

	event AdAction BannerIsNotShownEvent;

	bool IsBannerShowed { get; }

	bool ShowBanner(BannerPosition bannerPosition);

	bool HideBanner();

	bool IsBannerEnable { get; set; }
}
