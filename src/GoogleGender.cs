/// <summary>
/// Gender values with Unknown first, so Unknown is the zero default.
/// </summary>
public enum GoogleGender
{
	Unknown,
	Male,
	Female
}
