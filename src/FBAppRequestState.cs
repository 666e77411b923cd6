/// <summary>
/// Facebook app request states: Pending is 0 and so the default, Deleted is 1.
/// </summary>
public enum FBAppRequestState
{
	Pending = 0,
	Deleted = 1
}
