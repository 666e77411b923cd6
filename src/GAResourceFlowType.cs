/// <summary>
/// Resource flow directions: Source is 1 and Sink is 2, so 0 has no name.
/// </summary>
public enum GAResourceFlowType
{
	Source = 1,
	Sink
}
