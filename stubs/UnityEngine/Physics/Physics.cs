// Stand-in for the Unity engine: Physics (the fixed-step motion of bodies, overlap messages and Raycast; no solver).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Plain physics without a solver. Each fixed step (the player loop calls Simulate after FixedUpdate)
	/// every awake, non-kinematic Rigidbody moves by its velocity and turns by its angular velocity; no
	/// gravity is applied (the game never reads Physics.gravity and nothing would hold bodies up). Then
	/// the world boxes of enabled colliders on active objects are compared: a pair that overlaps (touching
	/// counts) raises OnTriggerEnter/Stay/Exit(Collider) when either is a trigger and at least one has a
	/// Rigidbody, otherwise OnCollisionEnter/Stay/Exit(Collision) when at least one has a non-kinematic
	/// Rigidbody. Colliders of the same body never pair, a body with detectCollisions off raises nothing,
	/// wheels take no part, and there is no layer collision matrix. Each message goes to the collider's own
	/// object and, when its body sits on another object, to that object too. A pair that ends because a
	/// collider was destroyed, disabled or deactivated is dropped without an Exit message.
	/// </summary>
	public static class Physics
	{
		/// <summary>Every layer but Ignore Raycast (layer 2).</summary>
		public const int DefaultRaycastLayers = ~(1 << 2);

		class Entry
		{
			public Collider collider;
			public Rigidbody body;
			public Vector3 min, max;
		}

		class Pair
		{
			public Collider a, b;
			public bool trigger;
		}

		static Dictionary<long, Pair> touching = new Dictionary<long, Pair>();

		internal static void Simulate(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
				if (body) body.Step(dt);
			DetectOverlaps();
		}

		/// <summary>
		/// The nearest collider box the ray enters within maxDistance, on a layer in layerMask. Triggers are
		/// hit too; a box that holds the ray's origin is not.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return CastRay(ray.origin, ray.direction, maxDistance, layerMask, true, null, out hitInfo);
		}

		internal static bool CastRay(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, bool hitTriggers, Rigidbody ignoreBody, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			if (direction.sqrMagnitude == 0f) return false;
			direction = direction.normalized;
			bool found = false;
			float nearest = maxDistance;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.Live || c is WheelCollider) continue;
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (!hitTriggers && c.isTrigger) continue;
				if (ignoreBody != null && c.AttachedBody == ignoreBody) continue;
				c.GetWorldBox(out Vector3 min, out Vector3 max);
				if (!RayBox(origin, direction, min, max, out float distance, out Vector3 normal)) continue;
				if (distance > nearest || (found && distance == nearest)) continue;
				found = true;
				nearest = distance;
				hitInfo = new RaycastHit { point = origin + direction * distance, normal = normal, distance = distance, collider = c };
			}
			return found;
		}

		/// <summary>Slab test of a ray with unit direction against a box; hits only from outside, at distance >= 0.</summary>
		static bool RayBox(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			int enterAxis = -1;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = origin[axis], d = direction[axis], lo = min[axis], hi = max[axis];
				if (d == 0f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
				if (t1 > enter) { enter = t1; enterAxis = axis; }
				if (t2 < exit) exit = t2;
				if (enter > exit) return false;
			}
			if (enterAxis < 0 || enter < 0f) return false;
			distance = enter;
			Vector3 n = Vector3.zero;
			n[enterAxis] = direction[enterAxis] > 0f ? -1f : 1f;
			normal = n;
			return true;
		}

		static void DetectOverlaps()
		{
			List<Entry> entries = new List<Entry>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.Live || c is WheelCollider) continue;
				Rigidbody body = c.AttachedBody;
				if (body != null && !body.detectCollisions) continue;
				Entry e = new Entry { collider = c, body = body };
				c.GetWorldBox(out e.min, out e.max);
				entries.Add(e);
			}
			entries.Sort((p, q) => p.min.x.CompareTo(q.min.x));

			Dictionary<long, Pair> now = new Dictionary<long, Pair>();
			for (int i = 0; i < entries.Count; i++)
			{
				Entry p = entries[i];
				for (int j = i + 1; j < entries.Count && entries[j].min.x <= p.max.x; j++)
				{
					Entry q = entries[j];
					if (q.min.y > p.max.y || p.min.y > q.max.y || q.min.z > p.max.z || p.min.z > q.max.z) continue;
					if (p.body != null && p.body == q.body) continue;
					bool trigger = p.collider.isTrigger || q.collider.isTrigger;
					if (trigger ? p.body == null && q.body == null : !IsDynamic(p.body) && !IsDynamic(q.body)) continue;
					bool pFirst = p.collider.GetInstanceID() < q.collider.GetInstanceID();
					Pair pair = new Pair { a = pFirst ? p.collider : q.collider, b = pFirst ? q.collider : p.collider, trigger = trigger };
					now[Key(pair.a, pair.b)] = pair;
				}
			}

			Dictionary<long, Pair> before = touching;
			touching = now;

			foreach (KeyValuePair<long, Pair> old in before)
			{
				Pair pair = old.Value;
				now.TryGetValue(old.Key, out Pair current);
				if (current != null && current.trigger == pair.trigger) continue;
				if (!pair.a.Live || !pair.b.Live) continue;
				Raise(pair, "Exit", false);
			}
			foreach (KeyValuePair<long, Pair> cur in now)
			{
				before.TryGetValue(cur.Key, out Pair old);
				bool stays = old != null && old.trigger == cur.Value.trigger;
				Raise(cur.Value, stays ? "Stay" : "Enter", true);
			}
		}

		static bool IsDynamic(Rigidbody body) { return body != null && !body.isKinematic; }

		static long Key(Collider a, Collider b) { return ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID(); }

		/// <summary>Sends one pair's message to both sides; a side destroyed by an earlier receiver is skipped.</summary>
		static void Raise(Pair pair, string phase, bool withContacts)
		{
			Collider a = pair.a, b = pair.b;
			if (pair.trigger)
			{
				if (a && b) Send(a, "OnTrigger" + phase, b);
				if (a && b) Send(b, "OnTrigger" + phase, a);
				return;
			}
			if (a && b) Send(a, "OnCollision" + phase, Describe(a, b, withContacts));
			if (a && b) Send(b, "OnCollision" + phase, Describe(b, a, withContacts));
		}

		static void Send(Collider receiver, string message, object argument)
		{
			GameObject own = receiver.gameObject;
			Rigidbody body = receiver.AttachedBody;
			GameObject bodyObject = body != null ? body.gameObject : null;
			if (own != null) own.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
			if (bodyObject != null && bodyObject != own) bodyObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// The collision as seen by self. The single contact sits at the middle of the two boxes' overlap;
		/// its normal runs along the axis of least overlap, pointing from other towards self.
		/// </summary>
		static Collision Describe(Collider self, Collider other, bool withContacts)
		{
			self.GetWorldBox(out Vector3 selfMin, out Vector3 selfMax);
			other.GetWorldBox(out Vector3 otherMin, out Vector3 otherMax);
			Vector3 lo = new Vector3(Mathf.Max(selfMin.x, otherMin.x), Mathf.Max(selfMin.y, otherMin.y), Mathf.Max(selfMin.z, otherMin.z));
			Vector3 hi = new Vector3(Mathf.Min(selfMax.x, otherMax.x), Mathf.Min(selfMax.y, otherMax.y), Mathf.Min(selfMax.z, otherMax.z));
			Vector3 point = (lo + hi) * 0.5f;

			Rigidbody selfBody = self.AttachedBody, otherBody = other.AttachedBody;
			Vector3 selfVelocity = selfBody != null ? selfBody.PointVelocity(point) : Vector3.zero;
			Vector3 otherVelocity = otherBody != null ? otherBody.PointVelocity(point) : Vector3.zero;
			Collision collision = new Collision { collider = other, rigidbody = otherBody, relativeVelocity = otherVelocity - selfVelocity };
			if (!withContacts) return collision;

			Vector3 depth = hi - lo;
			int axis = 1;
			if (depth.x < depth[axis]) axis = 0;
			if (depth.z < depth[axis]) axis = 2;
			float away = (selfMin[axis] + selfMax[axis]) - (otherMin[axis] + otherMax[axis]);
			Vector3 normal = Vector3.zero;
			normal[axis] = away < 0f ? -1f : 1f;
			collision.contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other } };
			return collision;
		}
	}
}
