/*
 * Declares lock options; None is 3, not the zero default value.
 */
namespace ParkingGame.Traffic
{
	public enum HandlesLock
	{
		AxisX,
		AxisY,
		AxisZ,
		None,
		RecommendedPosition
	}
}
