/// <summary>
/// Turn-based match statuses numbered implicitly from AutoMatching (0) to Deleted (5).
/// </summary>
public enum GPGTurnBasedMatchStatus
{
	AutoMatching,
	Active,
	Complete,
	Canceled,
	Expired,
	Deleted
}
