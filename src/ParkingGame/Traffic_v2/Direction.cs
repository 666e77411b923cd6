/*
 * Declares turn directions; None is 3, not the default zero value.
 */
namespace ParkingGame.Traffic_v2
{
	public enum Direction
	{
		Left,
		Right,
		Straight,
		None
	}
}
