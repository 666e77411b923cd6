// Stand-in for the Unity engine: RectTransform (anchored 2D layout on top of Transform) and RectTransformUtility.
namespace UnityEngine
{
	/// <summary>
	/// A Transform laid out inside its parent's rectangle. anchoredPosition is the pivot's offset from the
	/// anchor reference point (the anchors' box in the parent's rect, interpolated by the pivot), so it is
	/// read from and written to localPosition. A parent that is not a RectTransform counts as a zero-size
	/// rect at its origin, which makes anchoredPosition equal localPosition's x and y.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		/// <summary>Size beyond the anchors' span; with both anchors together it is the rect's size.</summary>
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		public Vector2 anchoredPosition
		{
			get { Vector3 p = localPosition; Vector2 r = AnchorReference(); return new Vector2(p.x - r.x, p.y - r.y); }
			set { Vector3 p = localPosition; Vector2 r = AnchorReference(); localPosition = new Vector3(value.x + r.x, value.y + r.y, p.z); }
		}

		/// <summary>Width and height: the parent's size times the anchors' span, plus sizeDelta.</summary>
		internal Vector2 Size()
		{
			Vector2 ps = parent is RectTransform pr ? pr.Size() : Vector2.zero;
			return new Vector2(ps.x * (anchorMax.x - anchorMin.x) + sizeDelta.x, ps.y * (anchorMax.y - anchorMin.y) + sizeDelta.y);
		}

		/// <summary>Lower-left corner of the rect in local space (the pivot sits at the origin).</summary>
		internal Vector2 Min()
		{
			Vector2 s = Size();
			return new Vector2(-pivot.x * s.x, -pivot.y * s.y);
		}

		Vector2 AnchorReference()
		{
			if (!(parent is RectTransform pr)) return Vector2.zero;
			Vector2 min = pr.Min(), size = pr.Size();
			float ax = anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x;
			float ay = anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y;
			return new Vector2(min.x + ax * size.x, min.y + ay * size.y);
		}
	}

	public static class RectTransformUtility
	{
		/// <summary>
		/// Casts the screen point onto the rect's plane and returns it in the rect's local space. With no
		/// camera (overlay canvas) screen pixels are world x and y and the ray runs along +z; with a camera
		/// the ray goes from the camera through the point. False when the ray is parallel to the plane, or
		/// with a camera when the plane lies behind it.
		/// </summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Vector3 origin, direction;
			if (cam == null)
			{
				origin = new Vector3(screenPoint.x, screenPoint.y, -100f);
				direction = new Vector3(0f, 0f, 1f);
			}
			else
			{
				origin = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
				direction = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 1f)) - origin;
			}
			Vector3 normal = rect.forward;
			float denom = Vector3.Dot(normal, direction);
			if (Mathf.Abs(denom) < 1e-6f) return false;
			float t = Vector3.Dot(rect.position - origin, normal) / denom;
			if (cam != null && t < 0f) return false;
			localPoint = rect.InverseTransformPoint(origin + direction * t);
			return true;
		}
	}
}
