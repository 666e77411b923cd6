/// <summary>
/// Facebook app request action kinds, numbered 0 to 3 with Undefined last.
/// </summary>
public enum FBAppRequestActionType
{
	Send = 0,
	AskFor = 1,
	Turn = 2,
	Undefined = 3
}
