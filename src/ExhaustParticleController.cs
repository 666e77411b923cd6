/*
 * Scales exhaust particle emission and opacity by engine rpm relative to the drivetrain's
 * max-power rpm, with a boost while throttle is held.
 */
using UnityEngine;

public class ExhaustParticleController : MonoBehaviour
{
    public ParticleSystem particle;

    public Drivetrain drivetrain;

    private float newIntensity;
    private float intensity = 0.2f;

    private float Intensity
    {
        get
        {
            return intensity;
        }
        set
        {
            // Emission peaks at 14 per second at intensity 1, and the start colour's alpha equals
            // the intensity.
            intensity = Mathf.Clamp(value, 0.1f, 1f);

            if (particle != null)
            {
                particle.emissionRate = 14f * intensity;

                Color col = particle.startColor;
                col.a = intensity;
                particle.startColor = col;
            }
        }
    }

    private void Start()
    {
        // Going through the setter here pushes the minimum level onto the particle system; the
        // field initialiser alone never reaches it.
        Intensity = 0.1f;
    }

    // Update is called once per frame
    void Update ()
    {
        if (drivetrain != null)
        {
            // For example, 3000 rpm against a max-power rpm of 6000 gives 0.6; with throttle held
            // this becomes 1.5, which the setter clamps to 1.
            newIntensity = drivetrain.rpm / drivetrain.maxPowerRPM * 1.2f;

            if (PlayerInput.Instance.Throttle != 0f)
            {
                newIntensity *= 2.5f;
            }

            // The 0.05 dead band skips tiny changes, so the particle system is not rewritten every
            // frame.
            if (Mathf.Abs(Intensity - newIntensity) > 0.05f)
            {
                Intensity = newIntensity;
            }
        }
    }
}
