/*
 * Declares pavement connection kinds; None is 0, the default value.
 */
namespace ParkingGame.Traffic_v2
{
	public enum PavementConnectionType
	{
		None,
		Simple,
		FourSide
	}
}
