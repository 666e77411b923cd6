/*
 * The abstract contract waypoint visuals implement: size, position, visibility, enabled state,
 * current color and default color.
 */
using UnityEngine;

public abstract class WaypointVisual : MonoBehaviour
{
	public abstract Vector3 Size { get; set; }
	public abstract Vector3 Position { get; set; }
	public abstract float Visibility { get; set; }
	public abstract bool Enabled { get; set; }
	public abstract Color Color { get; set; }
	public abstract Color DefaultColor { get; }
}
