using ParkingGame.Gameplay;
using ParkingGame.Levels;

namespace ParkingGame.Waypoints
{
	/// <summary>
	/// In a level with waypoints the round finishes on parking only once every waypoint is visited.
	/// </summary>
	public class WaypointFinishMonitor : GameFinishMonitor
	{
		protected override bool CanEndGame()
		{
			return WaypointManager.Instance != null && WaypointManager.Instance.VisitedAll && GameManager.Instance.IsVehicleParked();
		}
	}
}
