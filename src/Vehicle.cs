using System;
using UnityEngine;

/// <summary>
/// Base of the player's vehicles (Car, Boat, FlightSimulator, Spaceship): the speed the meters and
/// the game read, the steering and reverse settings PlayerInput hands on, and the collision event.
/// </summary>
public class Vehicle : MonoBehaviour
{
	/// <summary>
	/// Raised for every collision the vehicle's body takes.
	/// </summary>
	public event Action<Collision> VehicleCollision;

	private float steeringSensitivity = 1f;
	private bool manualReverse;

	public virtual float SteeringSensitivity
	{
		get { return steeringSensitivity; }
		set { steeringSensitivity = value; }
	}

	public virtual bool ManualReverse
	{
		get { return manualReverse; }
		set { manualReverse = value; }
	}

	/// <summary>
	/// Speed in units per second (never negative): the body's speed, or 0 without a Rigidbody.
	/// </summary>
	public virtual float Velocity
	{
		get
		{
			Rigidbody body = GetComponent<Rigidbody>();
			return body != null ? body.velocity.magnitude : 0f;
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (VehicleCollision != null)
		{
			VehicleCollision(collision);
		}
	}
}
