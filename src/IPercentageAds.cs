/// <summary>
/// Percentage-based calls for banners, ads and more games, each returning bool.
/// </summary>
public interface IPercentageAds
{
	bool ShowPercentageBanner(float percentage, BannerPosition bannerPosition);

	bool ShowPercentageAd(float percentage);

	bool ShowPercentageMoreGames(float percentage);
}
