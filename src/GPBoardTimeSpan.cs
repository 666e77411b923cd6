/// <summary>
/// Leaderboard time spans; explicit values make TODAY 0 and ALL_TIME 2 despite declaration order.
/// </summary>
public enum GPBoardTimeSpan
{
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}
