// Stand-in for UnityCar (vehicle-physics library): CarController, the input-driven base that moves the car (a simple kinematic model, not a physics engine).
using UnityEngine;

/// <summary>
/// Each FixedUpdate reads throttle, brake, steer, handbrake, clutch and a requested gear through
/// GetInput (overridden by game controllers) and moves the car's transform:
/// - the car moves its transform directly, or, when it has a non-kinematic Rigidbody, sets the
///   body's velocity (along forward) and angular velocity (about up) and lets Physics move it;
/// - a requested gear different from the drivetrain's is shifted to (unless a shift is running);
///   gear numbering is the Drivetrain's: 0 reverse, 1 neutral, 2+ forward;
/// - throttle pushes along the car's forward axis in a forward gear and backwards in reverse
///   (torque through the gear and final-drive ratios, capped by maxPower; nothing while in
///   neutral, while shifting, or at the rev limit); brake and handbrake slow the car towards 0
///   without reversing it; rolling resistance and air drag slow it too; acceleration is capped
///   by the axles' forward grip;
/// - with drivetrain.autoReverse, holding the brake at a standstill selects reverse and the
///   brake pedal then drives backwards (the throttle brakes); throttle at a standstill selects
///   first gear again;
/// - steering eases towards the input in steerTime (+ veloSteerTime per m/s) and back to centre in
///   steerReleaseTime (+ veloSteerReleaseTime per m/s); the car turns about its up axis at
///   speed * tan(steer angle) / wheelBase, capped by the axles' sideways grip;
/// - SpeedControl = true holds the speed the car had when it was switched on (cruise control) until
///   the brake or handbrake is used.
/// The drivetrain's rpm and automatic gear changes are then updated from the new speed.
/// </summary>
public class CarController : MonoBehaviour
{
    public Drivetrain drivetrain;
    public Axles axles;

    public float steerTime = 0.2f;
    public float steerReleaseTime = 0.15f;
    public float veloSteerTime = 0.01f;
    public float veloSteerReleaseTime = 0.005f;

    /// <summary>Car mass in kg, used unless the car's Rigidbody has a mass above 1 kg.</summary>
    public float mass = 1300f;
    public float wheelBase = 2.6f;
    public float wheelRadius = 0.34f;
    /// <summary>Steering angle at full lock when the car has no Axles component, degrees.</summary>
    public float maxSteeringAngle = 33f;
    /// <summary>Tyre friction coefficient; grip factors scale it.</summary>
    public float tyreFriction = 1f;
    public float rollingResistance = 0.015f;
    /// <summary>Air drag force per (m/s)^2, N.</summary>
    public float dragFactor = 0.45f;
    public float handbrakeDeceleration = 7f;
    /// <summary>Below this speed (m/s) the car counts as standing still for autoReverse.</summary>
    public float standstillSpeed = 0.3f;

    // Last inputs and state, readable by other scripts.
    public float throttle;
    public float brake;
    public float steerInput;
    public float steering;
    public float handbrake;
    public float clutch;
    public bool startEngine;
    public int requestedGear;
    /// <summary>Signed speed along the car's forward axis, m/s.</summary>
    public float speed;

    [SerializeField] private bool speedControl;
    [SerializeField] private float speedControlTarget;

    public bool SpeedControl
    {
        get { return speedControl; }
        set
        {
            if (value && !speedControl) speedControlTarget = Mathf.Abs(speed);
            speedControl = value;
        }
    }

    public Vector3 velocity { get { return transform.forward * speed; } }

    protected virtual void Start()
    {
        if (drivetrain == null) drivetrain = GetComponent<Drivetrain>();
        if (drivetrain == null) drivetrain = gameObject.AddComponent<Drivetrain>();
        if (axles == null) axles = GetComponent<Axles>();
    }

    /// <summary>
    /// Default input: the "Vertical" axis as throttle (up) and brake (down), "Horizontal" as steer,
    /// Space as handbrake; the current gear is kept.
    /// </summary>
    protected virtual void GetInput(out float throttle, out float brake, out float steer, out float handbrake, out float clutch, out bool startEngine, out int targetGear)
    {
        float vertical = Input.GetAxis("Vertical");
        throttle = Mathf.Max(0f, vertical);
        brake = Mathf.Max(0f, -vertical);
        steer = Input.GetAxis("Horizontal");
        handbrake = Input.GetKey(KeyCode.Space) ? 1f : 0f;
        clutch = 0f;
        startEngine = false;
        targetGear = drivetrain != null ? drivetrain.gear : Drivetrain.FirstGear;
    }

    protected virtual void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        if (dt <= 0f) return;
        if (drivetrain == null) Start();
        if (axles == null) axles = GetComponent<Axles>();

        GetInput(out throttle, out brake, out steerInput, out handbrake, out clutch, out startEngine, out requestedGear);
        throttle = Mathf.Clamp01(throttle);
        brake = Mathf.Clamp01(brake);
        steerInput = Mathf.Clamp(steerInput, -1f, 1f);
        handbrake = Mathf.Clamp01(handbrake);
        clutch = Mathf.Clamp01(clutch);

        Step(dt);
    }

    private void Step(float dt)
    {
        if (requestedGear != drivetrain.gear && !drivetrain.changingGear)
            drivetrain.Shift(requestedGear);

        bool standing = Mathf.Abs(speed) < standstillSpeed;
        if (drivetrain.autoReverse && standing && !drivetrain.changingGear)
        {
            if (brake > 0f && throttle <= 0f && drivetrain.gear != Drivetrain.ReverseGear)
                drivetrain.Shift(Drivetrain.ReverseGear);
            else if (throttle > 0f && brake <= 0f && drivetrain.gear < Drivetrain.FirstGear)
                drivetrain.Shift(Drivetrain.FirstGear);
        }

        bool swapPedals = drivetrain.autoReverse && drivetrain.gear == Drivetrain.ReverseGear;
        float drive = swapPedals ? brake : throttle;
        float braking = swapPedals ? throttle : brake;

        if (speedControl)
        {
            if (braking > 0f || handbrake > 0f) speedControl = false;
            else if (Mathf.Abs(speed) < speedControlTarget)
                drive = Mathf.Max(drive, Mathf.Clamp01((speedControlTarget - Mathf.Abs(speed)) * 0.5f + 0.1f));
        }

        Transform t = transform;
        Rigidbody body = GetComponent<Rigidbody>();
        bool useBody = body != null && !body.isKinematic;
        // A free rigidbody carries the car's motion: start from its current forward speed, so
        // anything else that changed its velocity (a collision, a reset) is respected.
        if (useBody) speed = Vector3.Dot(body.velocity, t.forward);

        float m = Mass(body);
        float forwardGrip, sidewaysGrip, brakeTorque;
        AxleFigures(out forwardGrip, out sidewaysGrip, out brakeTorque);
        float maxAccel = Mathf.Max(0f, forwardGrip * tyreFriction * 9.81f);

        // Engine force along forward.
        float accel = 0f;
        int direction = drivetrain.Direction;
        if (direction != 0 && !drivetrain.changingGear && drive > 0f)
        {
            float engaged = 1f - clutch;
            float force = drive * drivetrain.maxTorque * drivetrain.OverallRatio / wheelRadius * engaged;
            float powerCap = drive * drivetrain.maxPower * 1000f / Mathf.Max(Mathf.Abs(speed), 1f);
            force = Mathf.Min(force, powerCap);
            bool atLimiter = speed * direction > 0f && drivetrain.RPMAtSpeed(speed, wheelRadius) >= drivetrain.maxPowerRPM;
            if (!atLimiter)
                accel = Mathf.Clamp(direction * force / m, -maxAccel, maxAccel);
        }

        // Decelerations that oppose motion and never reverse it.
        float brakeDecel = Mathf.Min(braking * brakeTorque / wheelRadius / m, maxAccel);
        float handbrakeDecel = Mathf.Min(handbrake * handbrakeDeceleration, maxAccel);
        float resist = brakeDecel + handbrakeDecel + rollingResistance * 9.81f + dragFactor * speed * speed / m;

        float v = speed + accel * dt;
        float dv = resist * dt;
        if (v > 0f) v = Mathf.Max(0f, v - dv);
        else if (v < 0f) v = Mathf.Min(0f, v + dv);
        speed = v;

        // Steering.
        float target = steerInput;
        bool growing = Mathf.Abs(target) > Mathf.Abs(steering) && (steering == 0f || Mathf.Sign(target) == Mathf.Sign(steering));
        float time = growing ? steerTime + veloSteerTime * Mathf.Abs(speed) : steerReleaseTime + veloSteerReleaseTime * Mathf.Abs(speed);
        steering = time <= 0f ? target : Mathf.MoveTowards(steering, target, dt / time);

        float lockAngle = axles != null && axles.frontAxle != null ? axles.frontAxle.maxSteeringAngle : maxSteeringAngle;
        float yawRate = 0f;
        if (wheelBase > 0f)
            yawRate = speed * Mathf.Tan(steering * lockAngle * Mathf.Deg2Rad) / wheelBase;
        float absSpeed = Mathf.Abs(speed);
        if (absSpeed > 0.01f)
        {
            float maxYaw = sidewaysGrip * tyreFriction * 9.81f / absSpeed;
            yawRate = Mathf.Clamp(yawRate, -maxYaw, maxYaw);
        }

        if (useBody)
        {
            // Physics.Simulate moves the body after FixedUpdate; sideways slip is removed, the
            // velocity along the car's up axis is kept.
            Vector3 up = t.up;
            body.velocity = t.forward * speed + up * Vector3.Dot(body.velocity, up);
            if (body.freezeRotation)
            {
                if (yawRate != 0f) t.rotation = Quaternion.AngleAxis(yawRate * Mathf.Rad2Deg * dt, up) * t.rotation;
            }
            else
                body.angularVelocity = up * yawRate;
        }
        else
        {
            if (yawRate != 0f)
                t.rotation = Quaternion.AngleAxis(yawRate * Mathf.Rad2Deg * dt, t.up) * t.rotation;
            if (speed != 0f)
                t.position = t.position + t.forward * (speed * dt);
        }

        drivetrain.UpdateDrivetrain(dt, speed, drive, wheelRadius);

        if (axles != null)
        {
            foreach (Axle axle in axles.AllAxles())
                foreach (Wheel w in axle.Wheels())
                    w.UpdateVisual(speed, steering, dt);
        }
    }

    private float Mass(Rigidbody body)
    {
        // A Rigidbody still at the default mass of 1 kg is taken as "mass not set".
        if (body != null && body.mass > 1f) return body.mass;
        return mass > 0f ? mass : 1f;
    }

    /// <summary>Average grip factors and total brake torque (two wheels per axle) from the Axles, or defaults.</summary>
    private void AxleFigures(out float forwardGrip, out float sidewaysGrip, out float brakeTorque)
    {
        forwardGrip = 1f;
        sidewaysGrip = 1f;
        brakeTorque = 4f * 1500f;
        if (axles == null) return;
        int count = 0;
        float fg = 0f, sg = 0f, bt = 0f;
        foreach (Axle a in axles.AllAxles())
        {
            fg += a.forwardGripFactor;
            sg += a.sidewaysGripFactor;
            bt += 2f * a.brakeFrictionTorque;
            count++;
        }
        if (count == 0) return;
        forwardGrip = fg / count;
        sidewaysGrip = sg / count;
        brakeTorque = bt;
    }
}
