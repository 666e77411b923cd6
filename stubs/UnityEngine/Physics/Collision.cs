// Stand-in for the Unity engine: Collision, ContactPoint and RaycastHit.
namespace UnityEngine
{
	/// <summary>
	/// What a collision message tells one side about the other: its collider and body, the other's
	/// velocity minus this side's at the contact, and the contacts (none for OnCollisionExit).
	/// gameObject and transform are the other body's when it has one, else the other collider's.
	/// </summary>
	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];

		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null; } }
	}

	/// <summary>A contact seen from thisCollider: normal points away from otherCollider, towards this one.</summary>
	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.AttachedBody : null; } }
	}
}
