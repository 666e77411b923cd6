using UnityEngine;

/// <summary>
/// Drives the boat's body on the water from PlayerInput: throttle pushes it along its bow, brakes
/// slow it and, with autoReverse, push it backwards once it has nearly stopped; steering turns it
/// (scaled by steerSensivity) the more the faster it goes, and the water's drag slows it. The
/// engine spume shows while the propellers push.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class BoatController : MonoBehaviour
{
	public static BoatController Instance { get; private set; }

	/// <summary>
	/// Acceleration at full throttle, in units per second squared.
	/// </summary>
	public float enginePower = 8f;
	public float brakePower = 6f;
	public float reversePower = 3f;
	/// <summary>
	/// Turn rate in degrees per second at full steer and full speed.
	/// </summary>
	public float turnSpeed = 45f;
	/// <summary>
	/// Speed at which steering reaches its full turn rate.
	/// </summary>
	public float fullTurnSpeed = 5f;
	/// <summary>
	/// Share of the speed the water takes away each second.
	/// </summary>
	public float waterDrag = 0.3f;
	/// <summary>
	/// Below this speed braking reverses (with autoReverse).
	/// </summary>
	public float reverseSpeed = 0.5f;

	public float steerSensivity = 1f;
	public bool autoReverse { get; set; }
	[HideInInspector]
	public Transform engineSpume;

	private Rigidbody body;

	void Awake()
	{
		Instance = this;
		body = GetComponent<Rigidbody>();
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	void FixedUpdate()
	{
		if (PlayerInput.Instance == null)
		{
			return;
		}
		float dt = Time.fixedDeltaTime;
		Vector3 forward = transform.forward;
		float forwardSpeed = Vector3.Dot(body.velocity, forward);
		float throttle = PlayerInput.Instance.Throttle;
		float brakes = PlayerInput.Instance.Brakes;

		float push = throttle * enginePower;
		if (brakes > 0f)
		{
			if (forwardSpeed > reverseSpeed)
			{
				push -= brakes * brakePower;
			}
			else if (autoReverse)
			{
				push -= brakes * reversePower;
			}
		}
		body.AddForce(forward * push - body.velocity * waterDrag, ForceMode.Acceleration);

		// The boat turns only while moving; backwards the turn goes the other way, like a rudder.
		float speedFactor = Mathf.Clamp(forwardSpeed / fullTurnSpeed, -1f, 1f);
		float yaw = PlayerInput.Instance.Steer * steerSensivity * turnSpeed * speedFactor * dt;
		if (yaw != 0f)
		{
			Quaternion turn = Quaternion.Euler(0f, yaw, 0f);
			transform.rotation = turn * transform.rotation;
			body.velocity = turn * body.velocity;
		}

		if (engineSpume != null)
		{
			engineSpume.gameObject.SetActive(push != 0f);
		}
	}
}
