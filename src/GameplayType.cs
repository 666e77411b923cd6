/// <summary>
/// Play modes: single player, async multiplayer, or async multiplayer tournament.
/// </summary>
public enum GameplayType
{
	SinglePlayer,
	AsyncMultiplayer,
	AsyncMultiplayerTournament
}
