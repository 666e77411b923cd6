using UnityEngine;

/// <summary>
/// One finger as DragObserver follows it from touch down to touch up: screen and world positions,
/// where it started, and the ObserverCollider it went down on.
/// </summary>
public class ObserverTouch
{
	public int fingerId;
	/// <summary>Screen position in pixels.</summary>
	public Vector2 position;
	/// <summary>The screen position through the observer's camera, on its near plane.</summary>
	public Vector3 worldPosition;
	public Vector3 startWorldPosition;
	/// <summary>The collider the touch went down on; it receives every later event of this touch.</summary>
	public ObserverCollider touchCollider;
	/// <summary>Set at the first move, so the end of the touch also ends the move.</summary>
	public bool isMoving;
}
