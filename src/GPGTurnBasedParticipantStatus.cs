/// <summary>
/// Participant statuses: Unknown is -1, so NotInvited starts the implicit count at 0.
/// </summary>
public enum GPGTurnBasedParticipantStatus
{
	Unknown = -1,
	NotInvited,
	Invited,
	Joined,
	Declined,
	Left,
	Finished,
	Unresponsive
}
