/// <summary>
/// Difficulty modes; Normal is 0 and therefore the default.
/// </summary>
public enum GameDifficulty
{
	Normal,
	Kids,
	Fun,
	Baby
}
