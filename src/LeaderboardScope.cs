/// <summary>
/// Leaderboard filter: three global time windows, plus friends over all time.
/// </summary>
public enum LeaderboardScope
{
    GlobalAllTime = 0,
    GlobalWeek = 1,
    GlobalDay = 2,
    FriendsAllTime = 3
}
