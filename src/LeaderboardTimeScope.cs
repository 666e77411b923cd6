/// <summary>
/// Time window taken by ShowLeaderboard, ShowLeaderboards and GetLeaderboardBestScore; all is zero
/// and the default.
/// </summary>
public enum LeaderboardTimeScope
{
    all = 0,
    today = 1,
    week = 2
}
