/// <summary>
/// Leaderboard time scopes numbered 1 to 3, with Unknown at -1 and 0 unnamed.
/// </summary>
public enum GPGLeaderboardTimeScope
{
	Unknown = -1,
	Today = 1,
	ThisWeek = 2,
	AllTime = 3
}
