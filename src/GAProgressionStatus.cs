/// <summary>
/// Progression statuses numbered 1 to 3, so 0 is unnamed and is the default.
/// </summary>
public enum GAProgressionStatus
{
	Start = 1,
	Complete,
	Fail
}
