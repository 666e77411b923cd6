/// <summary>
/// Real-time message kinds: reliable (0) or unreliable (1).
/// </summary>
public enum GP_RTM_MessageType
{
	Reliable,
	Unreliable
}
