/*
 * Declares four crossroad sides in order Bottom, Right, Top, Left (0–3).
 */
namespace ParkingGame.Traffic_v2
{
	public enum CrossroadSide
	{
		Bottom,
		Right,
		Top,
		Left
	}
}
