/*
 * Declares a single parameter key, MinimumPerformanceClass, with value 0.
 */
namespace ParkingGame.Levels
{
	public enum LevelElementParameters
	{
		MinimumPerformanceClass
	}
}
