// Stand-in for UnityCar (vehicle-physics library): SoundController, the car's horn source and engine pitch (no audio is produced).
using UnityEngine;

/// <summary>
/// Holds the horn AudioSource (created on Awake when none is assigned, so the horn can always be
/// played) and, each Update, sets the engine source's pitch from the drivetrain's rpm:
/// pitch = minEnginePitch + rpm / maxPowerRPM * engineThrottlePitchFactor.
/// </summary>
public class SoundController : MonoBehaviour
{
    public float engineThrottlePitchFactor = 1f;
    public float minEnginePitch = 0.5f;
    public AudioSource CarHornSource;
    public AudioSource engineThrottleSource;
    public Drivetrain drivetrain;

    void Awake()
    {
        if (CarHornSource == null) CarHornSource = gameObject.AddComponent<AudioSource>();
    }

    void Update()
    {
        if (drivetrain == null) drivetrain = GetComponent<Drivetrain>();
        if (drivetrain == null || engineThrottleSource == null || drivetrain.maxPowerRPM <= 0f) return;
        engineThrottleSource.pitch = minEnginePitch + drivetrain.rpm / drivetrain.maxPowerRPM * engineThrottlePitchFactor;
    }
}
