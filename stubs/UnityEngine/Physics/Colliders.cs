// Stand-in for the Unity engine: Collider and its kinds (box, sphere, capsule, mesh, wheel, character controller), WheelHit.
namespace UnityEngine
{
	/// <summary>
	/// A collider is only a world-space box here: its bounds are the axis-aligned box around its local
	/// shape carried through its transform. Physics.Simulate pairs overlapping boxes for the trigger and
	/// collision messages, and Physics.Raycast hits the boxes.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		/// <summary>World-space axis-aligned box around the collider.</summary>
		public Bounds bounds
		{
			get
			{
				GetWorldBox(out Vector3 min, out Vector3 max);
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		/// <summary>The Rigidbody on this object or the nearest one above it; null for a static collider.</summary>
		internal Rigidbody AttachedBody { get { return gameObject == null ? null : GetComponentInParent<Rigidbody>(); } }

		/// <summary>Enabled and on an active object that still exists.</summary>
		internal bool Live { get { return this && enabled && gameObject != null && gameObject.activeInHierarchy; } }

		/// <summary>The local shape's box (centre and full size, before scale); a bare collider is a point at its origin.</summary>
		internal virtual void GetLocalBox(out Vector3 center, out Vector3 size)
		{
			center = Vector3.zero;
			size = Vector3.zero;
		}

		/// <summary>World box: the eight corners of the local box through the transform (scale, rotation, position).</summary>
		internal virtual void GetWorldBox(out Vector3 min, out Vector3 max)
		{
			GetLocalBox(out Vector3 center, out Vector3 size);
			BoxAround(transform, center, size * 0.5f, out min, out max);
		}

		internal static void BoxAround(Transform t, Vector3 center, Vector3 half, out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
			max = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3(
					center.x + ((i & 1) == 0 ? -half.x : half.x),
					center.y + ((i & 2) == 0 ? -half.y : half.y),
					center.z + ((i & 4) == 0 ? -half.z : half.z));
				Grow(ref min, ref max, t.TransformPoint(corner));
			}
		}

		internal static void Grow(ref Vector3 min, ref Vector3 max, Vector3 p)
		{
			min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
			max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
		}

		/// <summary>A sphere's world box: the centre through the transform, the radius times the largest axis scale.</summary>
		internal static void SphereBox(Transform t, Vector3 center, float radius, out Vector3 min, out Vector3 max)
		{
			Vector3 c = t.TransformPoint(center);
			Vector3 s = t.lossyScale;
			float r = Mathf.Abs(radius) * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			Vector3 e = new Vector3(r, r, r);
			min = c - e;
			max = c + e;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		internal override void GetLocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;

		internal override void GetLocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * (2f * radius); }
		internal override void GetWorldBox(out Vector3 min, out Vector3 max) { SphereBox(transform, center, radius, out min, out max); }
	}

	/// <summary>A capsule standing along its local Y axis.</summary>
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;

		internal override void GetLocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius);
		}
	}

	/// <summary>Bounded by the box around its mesh's vertices; convex is stored only.</summary>
	public class MeshCollider : Collider
	{
		public bool convex { get; set; }
		public Mesh sharedMesh { get; set; }

		internal override void GetWorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3[] vertices = sharedMesh != null ? sharedMesh.vertices : null;
			if (vertices == null || vertices.Length == 0) { base.GetWorldBox(out min, out max); return; }
			Vector3 lo = vertices[0], hi = vertices[0];
			for (int i = 1; i < vertices.Length; i++) Grow(ref lo, ref hi, vertices[i]);
			BoxAround(transform, (lo + hi) * 0.5f, (hi - lo) * 0.5f, out min, out max);
		}
	}

	/// <summary>
	/// A wheel finds the ground with a ray down its transform's -up axis, suspensionDistance + radius long,
	/// that skips its own body's colliders and triggers. Torques are stored only: nothing drives the car.
	/// Wheels take no part in trigger/collision messages or in Physics.Raycast.
	/// </summary>
	public class WheelCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float suspensionDistance { get; set; } = 0.3f;
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = default(WheelHit);
			if (!Live) return false;
			Transform t = transform;
			Vector3 down = -t.up;
			if (!Physics.CastRay(t.position, down, suspensionDistance + radius, ~0, false, AttachedBody, out RaycastHit ray)) return false;
			hit.point = ray.point;
			hit.normal = ray.normal;
			hit.collider = ray.collider;
			return true;
		}

		internal override void GetWorldBox(out Vector3 min, out Vector3 max) { SphereBox(transform, Vector3.zero, radius, out min, out max); }
	}

	public struct WheelHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider collider { get; set; }
	}

	/// <summary>Only declared by the game; as a collider it is an upright box of Unity's default size (radius 0.5, height 2).</summary>
	public class CharacterController : Collider
	{
		internal override void GetLocalBox(out Vector3 c, out Vector3 s) { c = Vector3.zero; s = new Vector3(1f, 2f, 1f); }
	}
}
