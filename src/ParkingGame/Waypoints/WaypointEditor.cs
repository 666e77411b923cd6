using UnityEngine;

namespace ParkingGame.Waypoints
{
    /// <summary>
    /// Runs in edit mode so the label applies outside play.
    /// </summary>
    [ExecuteInEditMode]
    /// <summary>
    /// Use this component to index and label a waypoint.
    /// </summary>
    public class WaypointEditor : MonoBehaviour
    {
        public string baseName = "Waypoint";
    }
}
