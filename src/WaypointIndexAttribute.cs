using UnityEngine;

/// <summary>
/// Marks a WaypointGroup variable as representing its index in the waypoint list.
/// </summary>
public class WaypointIndexAttribute : PropertyAttribute
{
}
