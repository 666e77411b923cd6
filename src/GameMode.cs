/// <summary>
/// The game's play modes; each configured mode has its own level list and scores. Unknown means none chosen.
/// </summary>
public enum GameMode
{
	Unknown = -1,
	Career = 0,
	Sandbox = 1
}
