/*
 * Declares nine camera targets; Cabin is 0 and SensorBonnet is 8.
 */
namespace ParkingGame.VehicleSettings
{
	public enum CameraTarget
	{
		Cabin,
		Trailer,
		SensorCenter,
		SensorFront,
		SensorBack,
		SensorLeft,
		SensorRight,
		BusStop,
		SensorBonnet
	}
}
