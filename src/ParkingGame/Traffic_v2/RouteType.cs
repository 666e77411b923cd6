/*
 * Declares two route kinds, Inteligent (0) and Predefined (1).
 */
namespace ParkingGame.Traffic_v2
{
	public enum RouteType
	{
		Inteligent,
		Predefined
	}
}
