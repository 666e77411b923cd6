/// <summary>
/// Real-time package kinds with the same two values as GP_RTM_MessageType, but a distinct type.
/// </summary>
public enum GP_RTM_PackageType
{
	RELIABLE,
	UNRELIABLE
}
