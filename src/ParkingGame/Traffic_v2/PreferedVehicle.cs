/*
 * Declares two vehicle preferences, Random (0) and Defined (1).
 */
namespace ParkingGame.Traffic_v2
{
	public enum PreferedVehicle
	{
		Random,
		Defined
	}
}
