/// <summary>
/// Quest milestone progress: not completed, then completed but unclaimed, then claimed.
/// </summary>
public enum GPGQuestMilestoneState
{
	NotCompleted,
	CompletedNotClaimed,
	Claimed
}
