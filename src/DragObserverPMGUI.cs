using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The touch source of the plugin layer's GUI elements (ObserverColliderPMGUI), as DragObserver is for
/// the game's: a touch goes down on the nearest active ObserverColliderPMGUI whose collider lies under
/// the finger as seen through Cam; it ends with a touch-up on that element, or a cancel when it ends off it.
/// </summary>
public class DragObserverPMGUI : MonoBehaviour, IDragObserverHitTestPMGUI
{
	/// <summary>The camera the elements are seen through; this object's camera when not set.</summary>
	public Camera Cam;

	private Dictionary<int, ObserverColliderPMGUI> touched = new Dictionary<int, ObserverColliderPMGUI>();

	void Awake()
	{
		if (Cam == null)
		{
			Cam = GetComponent<Camera>();
		}
	}

	void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			Vector3 position = touch.position;
			ObserverTouchPMGUI observerTouch = new ObserverTouchPMGUI { fingerId = touch.fingerId, position = position };
			ObserverColliderPMGUI target;
			if (touch.phase == TouchPhase.Began)
			{
				target = HitTest(ref position);
				if (target != null)
				{
					touched[touch.fingerId] = target;
					target.OnTouchDown(observerTouch);
				}
			}
			else if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && touched.TryGetValue(touch.fingerId, out target))
			{
				touched.Remove(touch.fingerId);
				if (touch.phase == TouchPhase.Ended && HitTest(ref position) == target)
				{
					target.OnTouchUp(observerTouch);
				}
				else
				{
					target.OnTouchCancel(observerTouch);
				}
			}
		}
	}

	public ObserverColliderPMGUI HitTest(ref Vector3 position)
	{
		Vector3 near = Cam.ScreenToWorldPoint(new Vector3(position.x, position.y, Cam.nearClipPlane));
		Vector3 far = Cam.ScreenToWorldPoint(new Vector3(position.x, position.y, Cam.farClipPlane));
		Ray ray = new Ray(near, far - near);
		float maxDistance = (far - near).magnitude;
		ObserverColliderPMGUI nearest = null;
		foreach (ObserverColliderPMGUI observer in FindObjectsOfType<ObserverColliderPMGUI>())
		{
			Collider col = observer.GetComponent<Collider>();
			float distance;
			if (observer.isActiveAndEnabled && col != null && col.enabled && col.bounds.IntersectRay(ray, out distance) && distance <= maxDistance)
			{
				nearest = observer;
				maxDistance = distance;
			}
		}
		return nearest;
	}
}
