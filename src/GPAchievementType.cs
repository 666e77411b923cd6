/// <summary>
/// Achievement kinds: standard (0) or incremental (1), numbered implicitly.
/// </summary>
public enum GPAchievementType
{
	TYPE_STANDARD,
	TYPE_INCREMENTAL
}
