/// <summary>
/// Ad contract: Show methods take a variant and return bool, and events report failure or
/// completion.
/// </summary>
public interface IAdsProvider
{
	event AdAction AdFailEvent;

	event AdAction EndOfAdEvent;

	event AdAction EndOfMoreGamesEvent;

	bool IsAdShowed { get; }

	bool ShowAd(string variant);

	bool ShowMoreGames(string variant);
}
