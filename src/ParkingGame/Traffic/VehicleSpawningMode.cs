/*
 * Declares two spawning modes, RandomVehicle (0) and SpecificVehicle (1).
 */
namespace ParkingGame.Traffic
{
	public enum VehicleSpawningMode
	{
		RandomVehicle,
		SpecificVehicle
	}
}
