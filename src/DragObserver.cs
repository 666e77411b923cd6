using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns the device touches into ObserverCollider events: a touch goes down on the nearest enabled
/// ObserverCollider whose collider lies under the finger as seen through Cam, and that collider gets
/// the moves and the end of the touch. A touch that ends off its collider is cancelled.
/// </summary>
public class DragObserver : MonoBehaviour
{
	private static DragObserver instance;

	public static DragObserver Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<DragObserver>();
			}
			return instance;
		}
	}

	/// <summary>The camera the touched objects are seen through; this object's camera when not set.</summary>
	public Camera Cam;

	private Dictionary<int, ObserverTouch> touches = new Dictionary<int, ObserverTouch>();

	void Awake()
	{
		instance = this;
		if (Cam == null)
		{
			Cam = GetComponent<Camera>();
		}
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			HandleTouch(touch);
		}
	}

	private void HandleTouch(Touch touch)
	{
		ObserverTouch observerTouch;
		if (touch.phase == TouchPhase.Began)
		{
			observerTouch = new ObserverTouch();
			observerTouch.fingerId = touch.fingerId;
			observerTouch.position = touch.position;
			observerTouch.worldPosition = ToWorld(touch.position);
			observerTouch.startWorldPosition = observerTouch.worldPosition;
			observerTouch.touchCollider = HitTest(touch.position);
			touches[touch.fingerId] = observerTouch;
			if (observerTouch.touchCollider != null)
			{
				observerTouch.touchCollider.OnTouchDown(observerTouch);
			}
			return;
		}

		if (!touches.TryGetValue(touch.fingerId, out observerTouch))
		{
			return;
		}
		observerTouch.position = touch.position;
		observerTouch.worldPosition = ToWorld(touch.position);
		ObserverCollider target = observerTouch.touchCollider;

		switch (touch.phase)
		{
			case TouchPhase.Moved:
				if (target == null) break;
				if (!observerTouch.isMoving)
				{
					observerTouch.isMoving = true;
					target.OnBeginMove(observerTouch);
				}
				target.OnMoving(observerTouch);
				break;
			case TouchPhase.Ended:
				touches.Remove(touch.fingerId);
				if (target == null) break;
				if (observerTouch.isMoving)
				{
					target.OnEndMove(observerTouch);
				}
				if (HitTest(touch.position) == target)
					target.OnTouchUp(observerTouch);
				else
					target.OnTouchCancel(observerTouch);
				break;
			case TouchPhase.Canceled:
				touches.Remove(touch.fingerId);
				if (target != null)
				{
					target.OnTouchCancel(observerTouch);
				}
				break;
		}
	}

	private Vector3 ToWorld(Vector2 screenPosition)
	{
		return Cam.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, Cam.nearClipPlane));
	}

	/// <summary>
	/// The nearest enabled ObserverCollider on an active object whose collider the ray through the
	/// screen point enters; null when none does.
	/// </summary>
	public ObserverCollider HitTest(Vector2 screenPosition)
	{
		Vector3 near = ToWorld(screenPosition);
		Vector3 far = Cam.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, Cam.farClipPlane));
		Ray ray = new Ray(near, far - near);
		float maxDistance = (far - near).magnitude;
		ObserverCollider nearest = null;
		foreach (ObserverCollider observer in FindObjectsOfType<ObserverCollider>())
		{
			if (!observer.isActiveAndEnabled) continue;
			Collider col = observer.GetComponent<Collider>();
			if (col == null || !col.enabled) continue;
			float distance;
			if (col.bounds.IntersectRay(ray, out distance) && distance <= maxDistance)
			{
				nearest = observer;
				maxDistance = distance;
			}
		}
		return nearest;
	}
}
