using ex2D;
using UnityEngine;
using ParkingGame.Levels;

namespace ParkingGame.Waypoints
{
    /// <summary>
    /// Runs in edit mode so grouping works while levels are being authored.
    /// </summary>
    [ExecuteInEditMode]
    /// <summary>
    /// Use this component to gather waypoints into a group. When the player or vehicles move towards a group,
    /// visibility of the waypoints will be determined by how many waypoints ahead the currently active waypoint is.
    /// </summary>
    public class WaypointGroupEditor : MonoBehaviour
    {

    }
}
