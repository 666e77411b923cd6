/*
 * Declares four scoring modes; DefaultTime is 0 and the default value.
 */
namespace ParkingGame.GameConfiguration
{
	public enum ScoringMode
	{
		DefaultTime,
		ReversedTime,
		Drift,
		Comfort
	}
}
