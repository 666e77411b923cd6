/// <summary>
/// Offer wall contract: show the wall and request points; events report display, end, failure,
/// earned rewards, and point results as an int and a string.
/// </summary>
public interface IOfferWallProvider
{
	event AdAction EndOfOfferWallEvent;

	event AdAction OfferwallDisplayEvent;

	event AdAction FailWhileOfferWallEvent;

	event AdActionInt EarnOfferWallRewardEvent;

	event AdAction<int, string> GetOfferWallPointsEvent;

	event AdAction FailToGetOfferWallPointsEvent;

	void ShowOfferWall();

	void GetOfferWallPoints();
}
