/*
 * Declares two traffic lines, Left (0) and Right (1).
 */
namespace ParkingGame.Traffic_v2
{
	public enum TrafficLine
	{
		Left,
		Right
	}
}
