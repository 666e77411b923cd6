/*
 * Drives a simple car body from the CubeCarController values, using forward force plus a directly
 * set yaw spin.
 */
using UnityEngine;

public class CubeCar : MonoBehaviour
{
    private CubeCarController controller;

    public float maxForwardForce = 100f;
    public float maxSteerForce = 3f;

	// Use this for initialization
	void Start ()
    {
        controller = GetComponent<CubeCarController>();
	}
	
	void FixedUpdate ()
    {
        // The net input is throttle minus breaks. For example, throttle 1 and breaks 0.5 give a
        // force of 50 along forward.
        if(controller != null) GetComponent<Rigidbody>().AddForce(transform.forward * maxForwardForce * (controller.throttle - controller.breaks));

        if(controller != null) {
            // The angular velocity is overwritten every physics step, so any pitch or roll spin is
            // reset to zero.
            GetComponent<Rigidbody>().angularVelocity = new Vector3(0.0f, maxSteerForce * controller.steer, 0.0f);
        }
    }
}
