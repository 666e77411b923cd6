// Stand-in for UnityCar (vehicle-physics library): Drivetrain, the gearbox and engine figures (gear, rpm, power, shifting).
using UnityEngine;

/// <summary>
/// Gearbox and engine. Gear numbering (index into gearRatios): 0 = reverse, 1 = neutral,
/// 2 and up = forward gears (2 is first). This is the numbering TouchScreenCarController spells
/// out (0 reverse, 1 neutral, 2 forward) and ChangeGearCommand steps through with gear +/- 1.
///
/// Shift(g) selects gear g at once (clamped to the gears that exist) and then holds changingGear
/// true for shiftTime seconds, during which the engine does not drive the wheels. With
/// `automatic`, forward gears change by themselves from the engine speed. rpm is worked out by
/// CarController each physics step from the car's speed and the selected gear, and always lies
/// between minRPM (idle) and maxPowerRPM (the rev limit of this stand-in).
/// </summary>
public class Drivetrain : MonoBehaviour
{
    public const int ReverseGear = 0;
    public const int NeutralGear = 1;
    public const int FirstGear = 2;

    /// <summary>Ratio per gear, indexed by gear number; reverse is negative, neutral is 0.</summary>
    public float[] gearRatios = { -3.2f, 0f, 3.5f, 2.2f, 1.55f, 1.2f, 0.95f };
    public int gear = FirstGear;
    public float finalDriveRatio = 3.4f;

    /// <summary>Peak power in kW.</summary>
    public float maxPower = 150f;
    /// <summary>Peak torque in N·m (flat torque curve, capped by power).</summary>
    public float maxTorque = 260f;
    public float maxPowerRPM = 6000f;
    public float minRPM = 800f;
    public float rpm = 800f;

    /// <summary>Seconds the clutch is open after a shift.</summary>
    public float shiftTime = 0.3f;
    public bool changingGear;

    /// <summary>Forward gears change by themselves (up above shiftUpRPM, down below shiftDownRPM, as fractions of maxPowerRPM).</summary>
    public bool automatic = true;
    public float shiftUpRPM = 0.9f;
    public float shiftDownRPM = 0.45f;

    /// <summary>At a standstill the brake pedal selects reverse and drives backwards; the throttle selects first again.</summary>
    public bool autoReverse;

    private float shiftTimer;

    public int LastGear { get { return gearRatios != null && gearRatios.Length > 0 ? gearRatios.Length - 1 : 0; } }

    /// <summary>-1 in reverse, 0 in neutral, +1 in a forward gear.</summary>
    public int Direction
    {
        get
        {
            float r = Ratio(gear);
            return r > 0f ? 1 : r < 0f ? -1 : 0;
        }
    }

    /// <summary>Absolute overall ratio (gear times final drive) of the selected gear.</summary>
    public float OverallRatio { get { return Mathf.Abs(Ratio(gear)) * finalDriveRatio; } }

    private float Ratio(int g)
    {
        if (gearRatios == null || g < 0 || g >= gearRatios.Length) return 0f;
        return gearRatios[g];
    }

    public void Shift(int targetGear)
    {
        targetGear = Mathf.Clamp(targetGear, 0, LastGear);
        if (targetGear == gear) return;
        gear = targetGear;
        if (shiftTime > 0f)
        {
            changingGear = true;
            shiftTimer = shiftTime;
        }
        else
        {
            changingGear = false;
            shiftTimer = 0f;
        }
    }

    /// <summary>Engine speed the wheels would turn the engine at, unclamped (0 in neutral).</summary>
    public float RPMAtSpeed(float speed, float wheelRadius)
    {
        if (wheelRadius <= 0f) return 0f;
        float wheelRadPerSec = Mathf.Abs(speed) / wheelRadius;
        return wheelRadPerSec * OverallRatio * 60f / (2f * Mathf.PI);
    }

    /// <summary>
    /// One physics step: runs down the shift timer, updates rpm from speed (or from the throttle
    /// in neutral / while shifting) and lets the automatic box change forward gears.
    /// </summary>
    public void UpdateDrivetrain(float dt, float speed, float throttle, float wheelRadius)
    {
        if (changingGear)
        {
            shiftTimer -= dt;
            if (shiftTimer <= 0f)
            {
                shiftTimer = 0f;
                changingGear = false;
            }
        }

        float upper = Mathf.Max(maxPowerRPM, minRPM);
        if (Direction == 0 || changingGear)
        {
            // Clutch open: the engine revs freely towards what the throttle asks.
            float target = minRPM + Mathf.Clamp01(throttle) * (upper - minRPM);
            rpm = Mathf.MoveTowards(rpm, target, (upper - minRPM) * 2f * dt);
        }
        else
        {
            float engine = RPMAtSpeed(speed, wheelRadius);
            rpm = Mathf.Clamp(engine, minRPM, upper);

            if (automatic && gear >= FirstGear)
            {
                if (engine > shiftUpRPM * maxPowerRPM && gear < LastGear && Ratio(gear + 1) > 0f)
                    Shift(gear + 1);
                else if (engine < shiftDownRPM * maxPowerRPM && gear > FirstGear)
                    Shift(gear - 1);
            }
        }
        rpm = Mathf.Clamp(rpm, minRPM, upper);
    }
}
