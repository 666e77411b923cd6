/*
 * Declares five point kinds; Control is 0 and the default value.
 */
namespace ParkingGame.Traffic_v2
{
	public enum PointType
	{
		Control,
		Traffic,
		GPS,
		Pavement,
		PavementConnector
	}
}
