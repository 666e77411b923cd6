/*
 * Declares five waypoint visuals; Default is 0 and Other is 4.
 */
namespace ParkingGame.Waypoints
{
	public enum WaypointVisualType
	{
		Default,
		Ring,
		Letterbox,
		Column,
		Other
	}
}
