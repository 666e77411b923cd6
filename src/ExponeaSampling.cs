/// <summary>
/// Tracking levels ordered from full (0) through essential (1) to none (2).
/// </summary>
public enum ExponeaSampling
{
	full_tracking = 0,
	essential_tracking = 1,
	not_tracking = 2
}
