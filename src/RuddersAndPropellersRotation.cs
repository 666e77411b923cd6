/*
 * Animates boat propellers and rudders from player input every frame. RotatePropellers turns
 * throttle and brake into a signed spin speed kept in propellersRotationAngle, which carries over
 * between frames, and spins every propeller about a chosen local axis, alternating direction by
 * index. RotateRudders swings each rudder toward a yaw set by steering, measured against the first
 * rudder's starting local yaw.
 */
using UnityEngine;

public class RuddersAndPropellersRotation : MonoBehaviour
{
    public Transform[] rudders;

    private float rudderStartYRotation;

    private float rudderRotationAngle = 20f;

    private Vector3 ruddersRotationVector;

    public RotationAxis ruddersRotationAxle = RotationAxis.Y;

    public Transform[] propellers;

    /// <summary>
    /// Signed propeller spin speed in degrees per second: positive under throttle, negative under
    /// brakes. It changes once per frame and stays a multiple of 15, because every jump, step and
    /// the 720 clamp is a multiple of 15.
    /// </summary>
    private float propellersRotationAngle;

    public RotationAxis propellersRotationAxle = RotationAxis.Z;

    private Vector3 propellersRotationVector;

    public float maxRudderAngle = 45f;

    private const float MAX_PROPELLER_ROTATION_ANGLE_PER_SECOND = 720f;

    private const float MIN_PROPELLER_ROTATION_ANGLE_PER_SECOND = 90f;

    public enum RotationAxis
    {
        X,
        Y,
        Z,
        minusX,
        minusY,
        minusZ
    }

    /// <summary>
    /// Per-frame step applied to the propeller spin speed. It is doubled when the speed is coming
    /// back from the far opposite side.
    /// </summary>
    private float dx = 15f;

    private void Start()
    {
        // Only the first rudder's starting yaw is read, and all rudders aim relative to it. With
        // no rudders it stays 0.
        if (this.rudders.Length > 0)
        {
            this.rudderStartYRotation = this.rudders[0].localRotation.eulerAngles.y;
        }
    }

    private void Update()
    {
        RotatePropellers();
        RotateRudders();
    }

    private void RotatePropellers()
    {
        // Throttle is checked before brakes, so pressing both acts as throttle. From rest the
        // speed jumps straight to 90, then rises to 105, 120 and so on. From -300 it climbs 30 a
        // frame to -90, then 15 a frame to -45, where it jumps to 90.
        if (PlayerInput.Instance.Throttle > 0f)
        {
            if (this.propellersRotationAngle < -90f)
            {
                this.propellersRotationAngle += this.dx * 2f;
            }
            else if (this.propellersRotationAngle == -45f || (this.propellersRotationAngle > -45f && this.propellersRotationAngle <= 0f) || (this.propellersRotationAngle < 45f && this.propellersRotationAngle >= 0f))
            {
                this.propellersRotationAngle = 90f;
            }
            else
            {
                this.propellersRotationAngle += this.dx;
            }
        }
        else if (PlayerInput.Instance.Brakes > 0f)
        {
            if (this.propellersRotationAngle > 90f)
            {
                this.propellersRotationAngle -= this.dx * 2f;
            }
            else if (this.propellersRotationAngle == 45f || (this.propellersRotationAngle < 45f && this.propellersRotationAngle >= 0f) || (this.propellersRotationAngle > -45f && this.propellersRotationAngle <= 0f))
            {
                this.propellersRotationAngle = -90f;
            }
            else
            {
                this.propellersRotationAngle -= this.dx;
            }
        }
        else if (Mathf.Abs(this.propellersRotationAngle) > 0.1f)
        {
            if (this.propellersRotationAngle > 0f)
            {
                this.propellersRotationAngle -= this.dx;
            }
            else if (this.propellersRotationAngle < 0f)
            {
                this.propellersRotationAngle += this.dx;
            }
        }
        else
        {
            this.propellersRotationAngle = 0f;
        }
        // Caps the spin at two turns per second in either direction.
        this.propellersRotationAngle = Mathf.Clamp(this.propellersRotationAngle, -720f, 720f);
        for (int i = 0; i < this.propellers.Length; i++)
        {
            if (this.propellersRotationAxle == RotationAxis.X)
            {
                this.propellersRotationVector = this.propellers[i].right;
            }
            else if (this.propellersRotationAxle == RotationAxis.Y)
            {
                this.propellersRotationVector = this.propellers[i].up;
            }
            else if (this.propellersRotationAxle == RotationAxis.Z)
            {
                this.propellersRotationVector = this.propellers[i].forward;
            }
            else if (this.propellersRotationAxle == RotationAxis.minusX)
            {
                this.propellersRotationVector = -this.propellers[i].right;
            }
            else if (this.propellersRotationAxle == RotationAxis.minusY)
            {
                this.propellersRotationVector = -this.propellers[i].up;
            }
            else if (this.propellersRotationAxle == RotationAxis.minusZ)
            {
                this.propellersRotationVector = -this.propellers[i].forward;
            }
            // Even-indexed propellers spin one way and odd-indexed ones the other, so paired
            // propellers counter-rotate. Rotating about the propeller's own position spins it in
            // place.
            if (i % 2 == 0)
            {
                this.propellers[i].RotateAround(this.propellers[i].position, this.propellersRotationVector, this.propellersRotationAngle * Time.deltaTime);
            }
            else
            {
                this.propellers[i].RotateAround(this.propellers[i].position, this.propellersRotationVector, -this.propellersRotationAngle * Time.deltaTime);
            }
        }
    }

    private void RotateRudders()
    {
        for (int i = 0; i < this.rudders.Length; i++)
        {
            if (this.ruddersRotationAxle == RotationAxis.X)
            {
                this.ruddersRotationVector = this.rudders[i].right;
            }
            else if (this.ruddersRotationAxle == RotationAxis.Y)
            {
                this.ruddersRotationVector = this.rudders[i].up;
            }
            else if (this.ruddersRotationAxle == RotationAxis.Z)
            {
                this.ruddersRotationVector = this.rudders[i].forward;
            }
            else if (this.ruddersRotationAxle == RotationAxis.minusX)
            {
                this.ruddersRotationVector = -this.rudders[i].right;
            }
            else if (this.ruddersRotationAxle == RotationAxis.minusY)
            {
                this.ruddersRotationVector = -this.rudders[i].up;
            }
            else if (this.ruddersRotationAxle == RotationAxis.minusZ)
            {
                this.ruddersRotationVector = -this.rudders[i].forward;
            }
            // The target yaw is the start yaw minus maxRudderAngle times Steer. With a start yaw
            // of 180 and Steer 0.5, the target is 157.5, and the rudder turns at 20 degrees per
            // second until its local yaw falls to it. When Steer is 0, both branches can run, and
            // the rudder moves back toward its start yaw.
            if (PlayerInput.Instance.Steer >= 0f && Mathf.DeltaAngle(this.rudderStartYRotation - this.maxRudderAngle * PlayerInput.Instance.Steer, this.rudders[i].localRotation.eulerAngles.y) > 0f)
            {
                this.rudders[i].RotateAround(this.rudders[i].position, this.ruddersRotationVector, -this.rudderRotationAngle * Time.deltaTime);
            }
            if (PlayerInput.Instance.Steer <= 0f && Mathf.DeltaAngle(this.rudderStartYRotation - this.maxRudderAngle * PlayerInput.Instance.Steer, this.rudders[i].localRotation.eulerAngles.y) < 0f)
            {
                this.rudders[i].RotateAround(this.rudders[i].position, this.ruddersRotationVector, this.rudderRotationAngle * Time.deltaTime);
            }
        }
    }
}
