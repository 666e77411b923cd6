using System;
using UnityEngine;

/// <summary>
/// Puts its object at a screen corner or edge (seen through DragObserver's camera), inset by margin
/// in world units, keeping its z; raises ElementPlaced once placed.
/// </summary>
public class CorneredElement : MonoBehaviour
{
	public ScreenEdgePosition corner = ScreenEdgePosition.BottomLeft;
	public Vector2 margin;

	public event Action ElementPlaced;

	void Start()
	{
		Place();
	}

	public void Place()
	{
		Camera cam = DragObserver.Instance != null ? DragObserver.Instance.Cam : null;
		if (cam != null && corner != ScreenEdgePosition.None)
		{
			Vector2 viewport = new Vector2(0.5f, 0.5f);
			Vector2 inset = Vector2.zero;
			switch (corner)
			{
				case ScreenEdgePosition.TopLeft: viewport = new Vector2(0f, 1f); break;
				case ScreenEdgePosition.TopRight: viewport = new Vector2(1f, 1f); break;
				case ScreenEdgePosition.BottomLeft: viewport = new Vector2(0f, 0f); break;
				case ScreenEdgePosition.BottomRight: viewport = new Vector2(1f, 0f); break;
				case ScreenEdgePosition.Top: viewport = new Vector2(0.5f, 1f); break;
				case ScreenEdgePosition.Bottom: viewport = new Vector2(0.5f, 0f); break;
				case ScreenEdgePosition.Left: viewport = new Vector2(0f, 0.5f); break;
				case ScreenEdgePosition.Right: viewport = new Vector2(1f, 0.5f); break;
			}
			float z = transform.position.z;
			Vector3 world = cam.ScreenToWorldPoint(new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, z - cam.transform.position.z));
			// The margin points inwards from the edge the element sits on.
			world.x += viewport.x < 0.5f ? margin.x : (viewport.x > 0.5f ? -margin.x : 0f);
			world.y += viewport.y < 0.5f ? margin.y : (viewport.y > 0.5f ? -margin.y : 0f);
			world.z = z;
			transform.position = world;
		}
		if (ElementPlaced != null) ElementPlaced();
	}
}
