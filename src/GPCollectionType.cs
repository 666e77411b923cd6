/// <summary>
/// Leaderboard collection scope: global (0) or friends (1), numbered implicitly.
/// </summary>
public enum GPCollectionType
{
	GLOBAL,
	FRIENDS
}
