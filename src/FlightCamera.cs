/*
 * Follow camera for flight that, on each physics step, eases its distance and rotation toward the
 * target and places itself behind it. FixedUpdate clamps the inherited distance and pitch, lerps
 * the current distance, and slerps from the camera's present rotation toward a rotation built from
 * the target's pitch and yaw plus the camera's own angles. It then adds a vertical offset from
 * SetOffsetCam. Update and LateUpdate are overridden with empty bodies, leaving all movement to
 * FixedUpdate.
 */
using UnityEngine;

public class FlightCamera : CarCameras
{
    private float changePitchHeight = 5;
    public float offsetYonLand = 5;
    public float moveCameraUpDown = 0.3f;


    private float dt;


    private float currentDistance_flight;

    private float planeAltitude;
    private float tempPitch;

    private float zRotBackCam;

    private Quaternion rotation_flight;
    private Vector3 offsetCamera;
    private Vector3 positionJ;

    public override void Start()
    {
        myTransform = this.transform;
        mtarget = target;
        // The roll read here is reused for every target rotation and is not updated afterwards.
        zRotBackCam = rotation_flight.eulerAngles.z;
    }

    public override void Update()
    {

    }

    public override void LateUpdate()
    {

    }

    void FixedUpdate()
    {

        if (target)
        {
            dt = Time.fixedDeltaTime;

            planeAltitude = FlightManager.Instance.flightSim.altitude;

            distance = Mathf.Clamp(distance, distanceMin, distanceMax);
            pitchAngle = ClampAngle(pitchAngle, pitchAngleMin, pitchAngleMax);

            // This moves a fraction of the remaining gap each step; for example, with dt 0.02 and
            // damping 5, 10% of the gap is closed per step.
            currentDistance_flight = Mathf.Lerp(currentDistance_flight, distance, distanceDamping * dt);

            Vector3 position = new Vector3(0, 0, -currentDistance_flight);

            rotation_flight = Quaternion.Slerp(myTransform.rotation, GetTargetRotation, dt * rotationDampening);
            SetOffsetCam();
            // The backward offset is rotated into the camera's orientation, then shifted to the
            // target plus the vertical offset.
            positionJ = rotation_flight * position + (target.position + offsetCamera);

            myTransform.rotation = rotation_flight;
            myTransform.position = positionJ;
            
        }
    }
    Quaternion getTargetRotation;
    Quaternion GetTargetRotation
    {
        get
        {
            // Pitch is clamped again because this getter can be read on its own.
            pitchAngle = ClampAngle(pitchAngle, pitchAngleMin, pitchAngleMax);

            getTargetRotation = Quaternion.Euler(
                pitchAngle + target.rotation.eulerAngles.x,
                yawAngle + target.rotation.eulerAngles.y,
                zRotBackCam);

            return getTargetRotation;
        }
    }

    /// <summary>
    /// The angle is wrapped by a single 360 only when it lies beyond ±360 and is then clamped; for
    /// example, 370 becomes 10 before clamping.
    /// </summary>
    static float ClampAngle(float yawAngle, float min, float max)
    {
        if (yawAngle < -360)
        {
            yawAngle += 360;
        }
        else if (yawAngle > 360)
        {
            yawAngle -= 360;
        }

        return Mathf.Clamp(yawAngle, min, max);
    }

    private void SetOffsetCam()
    {
        // Below changePitchHeight, the offset eases to offsetYonLand. Above it, the target is
        // moveCameraUpDown plus half the cyclic input, approached at a tenth of the rate; for
        // example, input 1 gives a target of 0.8.
        if (planeAltitude < changePitchHeight)
        {
            offsetCamera.y = Mathf.Lerp(offsetCamera.y, offsetYonLand, dt);
        }
        else
        {
            offsetCamera.y = Mathf.Lerp(offsetCamera.y, moveCameraUpDown + PlayerInput.Instance.CyclicUpDown / 2, dt * 0.1f);
        }
    }
}
