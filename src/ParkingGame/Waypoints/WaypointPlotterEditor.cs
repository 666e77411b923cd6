/*
 * Specializes the control point plotter editor with waypoint group and waypoint editor components.
 */
using UnityEngine;
using ParkingGame.Levels;

namespace ParkingGame.Waypoints
{
    public class WaypointPlotterEditor : ControlPointPlotterEditor<WaypointGroupEditor, WaypointEditor>
    {
    }
}
