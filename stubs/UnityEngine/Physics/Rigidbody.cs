// Stand-in for the Unity engine: Rigidbody (plain motion, no solver), ForceMode and RigidbodyInterpolation.
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

	/// <summary>
	/// A body that Physics.Simulate moves by its velocity and turns by its angular velocity (radians per
	/// second about world axes) once per fixed step. Forces are gathered between steps and turned into
	/// velocity at the next step. There is no gravity, linear drag, inertia tensor or contact response: torque is
	/// divided by mass, as if the body had unit inertia per unit mass. Angular drag slows the turning each step.
	/// </summary>
	public class Rigidbody : Component
	{
		/// <summary>Mass-normalised kinetic energy below which a body with no pending force falls asleep.</summary>
		const float SleepEnergy = 0.005f;

		Vector3 linearVelocity;
		Vector3 spin;
		Vector3 pendingAcceleration;
		Vector3 pendingVelocityChange;
		Vector3 pendingAngularAcceleration;
		Vector3 pendingAngularVelocityChange;
		bool sleeping;
		/// <summary>A non-zero speed was set since the last step: as in Unity, the body stays awake through that step.</summary>
		bool speedSet;

		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		/// <summary>Stored only: the stand-in applies no gravity (nothing in the game reads Physics.gravity).</summary>
		public bool useGravity { get; set; } = true;
		/// <summary>When off, the body's colliders raise no trigger or collision messages.</summary>
		public bool detectCollisions { get; set; } = true;
		/// <summary>When on, the body is never turned by its angular velocity or by torques.</summary>
		public bool freezeRotation { get; set; }
		/// <summary>Each step the angular velocity loses this share per second (Unity's default 0.05).</summary>
		public float angularDrag { get; set; } = 0.05f;
		/// <summary>Local point that AddForceAtPosition takes torque about; the transform's origin by default.</summary>
		public Vector3 centerOfMass { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }

		public Vector3 velocity
		{
			get { return linearVelocity; }
			set { linearVelocity = value; if (value.sqrMagnitude > 0f) { sleeping = false; speedSet = true; } }
		}

		public Vector3 angularVelocity
		{
			get { return spin; }
			set { spin = value; if (value.sqrMagnitude > 0f) { sleeping = false; speedSet = true; } }
		}

		/// <summary>The body's world rotation; it is its transform's rotation.</summary>
		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: pendingAcceleration += force / SafeMass; break;
				case ForceMode.Acceleration: pendingAcceleration += force; break;
				case ForceMode.Impulse: pendingVelocityChange += force / SafeMass; break;
				case ForceMode.VelocityChange: pendingVelocityChange += force; break;
			}
			sleeping = false;
		}

		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }

		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: pendingAngularAcceleration += torque / SafeMass; break;
				case ForceMode.Acceleration: pendingAngularAcceleration += torque; break;
				case ForceMode.Impulse: pendingAngularVelocityChange += torque / SafeMass; break;
				case ForceMode.VelocityChange: pendingAngularVelocityChange += torque; break;
			}
			sleeping = false;
		}

		public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.TransformDirection(torque), ForceMode.Force); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }

		/// <summary>A force at a world point: pushes the body and turns it about its centre of mass.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			AddForce(force, ForceMode.Force);
			AddTorque(Vector3.Cross(position - WorldCenterOfMass, force), ForceMode.Force);
		}

		/// <summary>A sleeping body stays still (its speeds are cleared) until woken by WakeUp, a force or a new speed.</summary>
		public void Sleep()
		{
			sleeping = true;
			linearVelocity = Vector3.zero;
			spin = Vector3.zero;
		}

		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

		float SafeMass { get { return Mathf.Max(mass, 1e-7f); } }

		internal Vector3 WorldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		/// <summary>World velocity of the body's material at a world point.</summary>
		internal Vector3 PointVelocity(Vector3 worldPoint)
		{
			return linearVelocity + Vector3.Cross(spin, worldPoint - WorldCenterOfMass);
		}

		/// <summary>One fixed step: pending forces become velocity, then the transform moves and turns.</summary>
		internal void Step(float dt)
		{
			bool pushed = speedSet || pendingAcceleration.sqrMagnitude > 0f || pendingVelocityChange.sqrMagnitude > 0f
				|| pendingAngularAcceleration.sqrMagnitude > 0f || pendingAngularVelocityChange.sqrMagnitude > 0f;
			Vector3 acceleration = pendingAcceleration, velocityChange = pendingVelocityChange;
			Vector3 angularAcceleration = pendingAngularAcceleration, angularVelocityChange = pendingAngularVelocityChange;
			pendingAcceleration = pendingVelocityChange = pendingAngularAcceleration = pendingAngularVelocityChange = Vector3.zero;
			speedSet = false;
			if (isKinematic || sleeping) return;

			linearVelocity += acceleration * dt + velocityChange;
			if (freezeRotation) spin = Vector3.zero;
			else spin = (spin + angularAcceleration * dt + angularVelocityChange) * Mathf.Max(0f, 1f - angularDrag * dt);

			Transform t = transform;
			if (linearVelocity.sqrMagnitude > 0f) t.position += linearVelocity * dt;
			float rate = spin.magnitude;
			if (rate > 0f) t.rotation = Quaternion.AngleAxis(rate * dt * Mathf.Rad2Deg, spin / rate) * t.rotation;

			if (!pushed && 0.5f * (linearVelocity.sqrMagnitude + spin.sqrMagnitude) < SleepEnergy) Sleep();
		}
	}
}
