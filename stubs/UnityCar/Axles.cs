// Stand-in for UnityCar (vehicle-physics library): Axles, Axle and Wheel, the per-axle brake, grip and suspension settings and the wheels they feed.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Settings of one axle and its two wheels.</summary>
[System.Serializable]
public class Axle
{
    public Wheel leftWheel;
    public Wheel rightWheel;
    /// <summary>Brake torque per wheel, N·m.</summary>
    public float brakeFrictionTorque = 1500f;
    public float handbrakeFrictionTorque;
    public float forwardGripFactor = 1f;
    public float sidewaysGripFactor = 1f;
    /// <summary>Spring rate, N/m.</summary>
    public float suspensionRate = 25000f;
    /// <summary>Damper rates (compression / extension), N·s/m.</summary>
    public float bumpRate = 2500f;
    public float reboundRate = 2500f;
    /// <summary>Largest steering angle of this axle's wheels, degrees.</summary>
    public float maxSteeringAngle;
    public bool powered = true;

    public IEnumerable<Wheel> Wheels()
    {
        if (leftWheel != null) yield return leftWheel;
        if (rightWheel != null) yield return rightWheel;
    }
}

/// <summary>The car's axles. allWheels lists the wheels of front, rear and other axles, in that order, left before right.</summary>
public class Axles : MonoBehaviour
{
    public Axle frontAxle = new Axle { maxSteeringAngle = 33f };
    public Axle rearAxle = new Axle();
    public Axle[] otherAxles = new Axle[0];

    public IEnumerable<Axle> AllAxles()
    {
        if (frontAxle != null) yield return frontAxle;
        if (rearAxle != null) yield return rearAxle;
        if (otherAxles != null)
            foreach (Axle a in otherAxles)
                if (a != null) yield return a;
    }

    public Wheel[] allWheels
    {
        get
        {
            var wheels = new List<Wheel>();
            foreach (Axle a in AllAxles())
                foreach (Wheel w in a.Wheels())
                    wheels.Add(w);
            return wheels.ToArray();
        }
    }

    public int NumberOfAllWheels()
    {
        return allWheels.Length;
    }
}

/// <summary>
/// One wheel: the parameters CarDynamics copies from its axle, and the visual spin/steer applied
/// to its first child (the wheel model) by CarController.
/// </summary>
public class Wheel : MonoBehaviour
{
    public float radius = 0.34f;
    public float brakeFrictionTorque = 1500f;
    public float handbrakeFrictionTorque;
    public float forwardGripFactor = 1f;
    public float sidewaysGripFactor = 1f;
    public float suspensionRate = 25000f;
    public float bumpRate = 2500f;
    public float reboundRate = 2500f;
    public float maxSteeringAngle;

    /// <summary>Current steering angle and accumulated roll angle, degrees.</summary>
    public float steerAngle;
    public float rotationAngle;

    private bool hasModelRotation;
    private Quaternion modelRotation;

    public void UpdateVisual(float speed, float steerFraction, float dt)
    {
        steerAngle = steerFraction * maxSteeringAngle;
        if (radius > 0f)
            rotationAngle = Mathf.Repeat(rotationAngle + speed / radius * Mathf.Rad2Deg * dt, 360f);
        if (transform.childCount == 0) return;
        Transform model = transform.GetChild(0);
        if (!hasModelRotation)
        {
            modelRotation = model.localRotation;
            hasModelRotation = true;
        }
        model.localRotation = Quaternion.Euler(0f, steerAngle, 0f) * Quaternion.Euler(rotationAngle, 0f, 0f) * modelRotation;
    }
}
