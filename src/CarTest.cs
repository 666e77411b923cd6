/*
 * Runs a simple drive-and-brake test each frame. While startbreak is false, wheels 0 and 1 get
 * motor torque only while the body's speed is below velo. While it is true, all four wheels get
 * brake torque and distance adds up how far the car has moved since braking began.
 */
using System.Collections.Generic;
using UnityEngine;


public class CarTest : MonoBehaviour
{
    public List<WheelCollider> wheelColliders;
    public Rigidbody body;
    public bool       startbreak;
    public float      distance;
    private Vector3 lastPos;
    public float velo = 15;
    public float currentVelo=15;
    public float motor = 400;
    public float brake = 4000;
    public void Update()
    {
       
        currentVelo = body.velocity.magnitude;


        float power = 0;

        power = (currentVelo < velo && startbreak == false) ? motor : 0;


        wheelColliders[1].motorTorque = power;

        wheelColliders[0].motorTorque = power;


        power = (startbreak) ? brake : 0;

        wheelColliders[3].brakeTorque = power;
        wheelColliders[2].brakeTorque = power;
        wheelColliders[1].brakeTorque = power;
        wheelColliders[0].brakeTorque = power;

        if (startbreak)
        {
            distance += Vector3.Distance(lastPos,transform.position);
        }
        else
        {
            // Resetting on release lets the next braking run measure from zero.
            distance = 0;
        }

        lastPos = transform.position;
    }
}
