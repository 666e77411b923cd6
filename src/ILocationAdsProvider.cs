/// <summary>
/// Ad and more-games calls chosen by a location string, each returning bool.
/// </summary>
public interface ILocationAdsProvider
{
	bool ShowAdWithLocation(string location);

	bool ShowMoreGamesWithLocation(string location);
}
