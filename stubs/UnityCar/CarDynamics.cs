// Stand-in for UnityCar (vehicle-physics library): CarDynamics, which pushes the axles' settings down to their wheels.
using UnityEngine;

public class CarDynamics : MonoBehaviour
{
    /// <summary>Copies each axle's grip, suspension and steering settings to its wheels.</summary>
    public void SetWheelsParams()
    {
        Axles axles = GetComponent<Axles>();
        if (axles == null) return;
        foreach (Axle axle in axles.AllAxles())
        {
            foreach (Wheel w in axle.Wheels())
            {
                w.forwardGripFactor = axle.forwardGripFactor;
                w.sidewaysGripFactor = axle.sidewaysGripFactor;
                w.suspensionRate = axle.suspensionRate;
                w.bumpRate = axle.bumpRate;
                w.reboundRate = axle.reboundRate;
                w.maxSteeringAngle = axle.maxSteeringAngle;
            }
        }
    }

    /// <summary>Copies each axle's brake and handbrake torque to its wheels.</summary>
    public void SetBrakes()
    {
        Axles axles = GetComponent<Axles>();
        if (axles == null) return;
        foreach (Axle axle in axles.AllAxles())
        {
            foreach (Wheel w in axle.Wheels())
            {
                w.brakeFrictionTorque = axle.brakeFrictionTorque;
                w.handbrakeFrictionTorque = axle.handbrakeFrictionTorque;
            }
        }
    }
}
