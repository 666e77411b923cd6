/*
 * Declares Car0 to Car13 (values 0–13), separate from ParkingGame.Traffic's enum.
 */
namespace ParkingGame.TrafficCommon
{
	public enum TrafficVehicleType
	{
		Car0,
		Car1,
		Car2,
		Car3,
		Car4,
		Car5,
		Car6,
		Car7,
		Car8,
		Car9,
		Car10,
		Car11,
		Car12,
		Car13,
	}
}
