/// <summary>
/// Quest states with explicit values, from Upcoming (0) through Failed (5).
/// </summary>
public enum GPGQuestState
{
	Upcoming = 0,
	Open = 1,
	Accepted = 2,
	Completed = 3,
	Expired = 4,
	Failed = 5
}
