/*
 * Drives a rigidbody ship from controller input through its thruster components. Update pulls
 * throttle, brakes and turn values into fields each frame. FixedUpdate reads the latest values at
 * physics rate and applies them in the way the type field picks: forces at each thruster's
 * position, forces with no point of application, or direct blending of velocity and rotation.
 * Awake must run first, since it caches the thrusters and the controller and sets the body's
 * centre of mass.
 */
using UnityEngine;

public class Spaceship : Vehicle
{
    public enum ThrustersType
    {
        AtPosition,
        Relative,
        Simple
    }

    public Spaceship.ThrustersType type;

    public Transform centerOfMass;

    public Thruster[] Thrusters => thrusters;

    private Thruster[] thrusters;

    private SpaceshipController controller;

	private float throttle;

	private float brakes;

	private float spinAngle;

	private float horizontalTurn;

	private float verticalTurn;
	
    /// <summary>
    /// Holds the input for the thruster being handled; it is overwritten for every thruster and
    /// means nothing between steps.
    /// </summary>
    private float forceInputMultiplier;

	private void Awake()
    {
		// Also returns a Thruster on the ship's own object, not only those on children.
		thrusters = GetComponentsInChildren<Thruster>();
		controller = GetComponent<SpaceshipController>();
		// localPosition is relative to the marker's parent, so it matches the body's local space
		// only when the marker is a direct child of the ship; an unassigned marker throws here.
		this.GetComponent<Rigidbody>().centerOfMass = centerOfMass.localPosition;
	}

	private void Update()
    {
		controller.GetInput(out this.throttle, out this.brakes, out this.spinAngle, out this.verticalTurn,
			out this.horizontalTurn);
	}
	private void FixedUpdate()
    {
		switch (type)
        {
			case Spaceship.ThrustersType.AtPosition:
				this.HandleThrusters();
				return;
			case Spaceship.ThrustersType.Relative:
				this.HandleThrustersRelative();
				return;
			case Spaceship.ThrustersType.Simple:
				this.HandleThrustersSimple();
				return;
			default:
				return;
		}
	}

	/// <summary>
	/// Each Forward or Brakes thruster pushes against its own forward axis at its world position,
	/// so an off-centre thruster also turns the ship. Horizontal thrusters add torque about their
	/// up axis. Every push is maxForce times the input, and a zero input skips the call.
	/// </summary>
	private void HandleThrusters()
    {
		for (int i = 0; i < this.thrusters.Length; i++)
        {
			switch (this.thrusters[i].type)
            {
				case Thruster.ThrusterType.Forward:
					this.forceInputMultiplier = this.throttle;
					if (this.forceInputMultiplier != 0f)
                    {
						this.GetComponent<Rigidbody>().AddForceAtPosition(-this.thrusters[i].transform.forward * this.thrusters[i].maxForce * this.forceInputMultiplier, this.thrusters[i].transform.position);
					}
					break;
				case Thruster.ThrusterType.Brakes:
					this.forceInputMultiplier = this.brakes;
					if (this.forceInputMultiplier != 0f)
                    {
						this.GetComponent<Rigidbody>().AddForceAtPosition(-this.thrusters[i].transform.forward * this.thrusters[i].maxForce * this.forceInputMultiplier, this.thrusters[i].transform.position);
					}
					break;
				case Thruster.ThrusterType.Horizontal:
					this.forceInputMultiplier = this.horizontalTurn;
					if (this.forceInputMultiplier != 0f)
                    {
						this.GetComponent<Rigidbody>().AddTorque(this.thrusters[i].transform.up * this.thrusters[i].maxForce * this.forceInputMultiplier);
					}
					break;
				case Thruster.ThrusterType.Vertical:
					this.forceInputMultiplier = this.verticalTurn;
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Uses the same mapping as HandleThrusters, but both calls read their vectors in the body's
	/// local space and give no lever-arm turning.
	/// </summary>
	private void HandleThrustersRelative()
    {
		for (int i = 0; i < thrusters.Length; i++)
        {
			switch (thrusters[i].type)
            {
				case Thruster.ThrusterType.Forward:
					forceInputMultiplier = throttle;
					if (forceInputMultiplier != 0f)
                    {
						GetComponent<Rigidbody>().AddRelativeForce(transform.InverseTransformDirection(-thrusters[i].transform.forward) * thrusters[i].maxForce * forceInputMultiplier);
					}
					break;
				case Thruster.ThrusterType.Brakes:
					forceInputMultiplier = brakes;
					if (forceInputMultiplier != 0f)
                    {
						GetComponent<Rigidbody>().AddRelativeForce(transform.InverseTransformDirection(-thrusters[i].transform.forward) * thrusters[i].maxForce * forceInputMultiplier);
					}
					break;
				case Thruster.ThrusterType.Horizontal:
					forceInputMultiplier = horizontalTurn;
					if (forceInputMultiplier != 0f)
                    {
						GetComponent<Rigidbody>().AddRelativeTorque(thrusters[i].transform.up * thrusters[i].maxForce * forceInputMultiplier);
					}
					break;
				case Thruster.ThrusterType.Vertical:
					forceInputMultiplier = verticalTurn;
					break;
			}
		}
		if (spinAngle != 0f)
        {
			spinAngle = 0f;
		}
	}

	/// <summary>
	/// Skips forces and blends velocity directly: Lerp(v, v - d, t) equals v - d*t. With maxForce
	/// 20000 and full throttle, d is 2 units against the thruster's forward axis, so at a 0.02 s
	/// fixed step velocity changes by 0.04 per step. Yaw is blended through Euler angles the same
	/// way.
	/// </summary>
	private void HandleThrustersSimple()
    {
		for (int i = 0; i < thrusters.Length; i++)
        {
			switch (thrusters[i].type)
            {
				case Thruster.ThrusterType.Forward:
					forceInputMultiplier = throttle;
					if (forceInputMultiplier != 0f)
                    {
						GetComponent<Rigidbody>().velocity = Vector3.Lerp(GetComponent<Rigidbody>().velocity, GetComponent<Rigidbody>().velocity - thrusters[i].transform.forward * thrusters[i].maxForce / 10000f * forceInputMultiplier, Time.deltaTime);
					}
					break;
				case Thruster.ThrusterType.Brakes:
					forceInputMultiplier = brakes;
					if (forceInputMultiplier != 0f)
                    {
						GetComponent<Rigidbody>().velocity = Vector3.Lerp(GetComponent<Rigidbody>().velocity, GetComponent<Rigidbody>().velocity - thrusters[i].transform.forward * thrusters[i].maxForce / 10000f * forceInputMultiplier, Time.deltaTime);
					}
					break;
				case Thruster.ThrusterType.Horizontal:
					forceInputMultiplier = horizontalTurn;
					if (forceInputMultiplier != 0f)
                    {
						GetComponent<Rigidbody>().rotation = Quaternion.Euler(Vector3.Lerp(GetComponent<Rigidbody>().rotation.eulerAngles, GetComponent<Rigidbody>().rotation.eulerAngles + Vector3.up * thrusters[i].maxForce / 10000f * forceInputMultiplier, Time.deltaTime));
					}
					break;
				case Thruster.ThrusterType.Vertical:
					forceInputMultiplier = verticalTurn;
					break;
			}
		}
	}
}
