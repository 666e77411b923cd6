/// <summary>
/// Fixed texts shown in the game's messages.
/// </summary>
public static class MiscTexts
{
	public static string levelEndZoneWarning = "Park inside the marked place!";
}
