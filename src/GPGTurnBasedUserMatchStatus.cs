/// <summary>
/// Per-user match status: invited, awaiting turn, your turn, or match completed.
/// </summary>
public enum GPGTurnBasedUserMatchStatus
{
	Invited = 0,
	AwaitingTurn = 1,
	YourTurn = 2,
	MatchCompleted = 3
}
