/// <summary>
/// Shows a banner at a position for a location string and returns bool.
/// </summary>
public interface ILocationBannersProvider
{
	bool ShowBannerWithLocation(string location, BannerPosition bannerPosition);
}
