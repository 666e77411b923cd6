using System;


/// <summary>
/// Used to save/load state of waypoints
/// </summary>
[Serializable]
public class WaypointState : IObjectState
{
	/// <summary>
	/// Time of the last waypoint change, kept so it can be restored on load.
	/// </summary>
	public float waypointChangeTime;
}
