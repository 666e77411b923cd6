/*
 * Declares two time directions, Increase (0) and Decrease (1).
 */
namespace ParkingGame.GameConfiguration
{
	public enum TimeFlow
	{
		Increase,
		Decrease
	}
}
