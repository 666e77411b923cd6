/*
 * Declares two driving directions, Ordered (0) and Inversed (1).
 */
namespace ParkingGame.Traffic
{
	public enum DrivingDirection
	{
		Ordered,
		Inversed
	}
}
