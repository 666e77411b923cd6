/*
 * Copies the PlayerInput axes into public fields each frame, where CubeCar reads them in
 * FixedUpdate.
 */
using UnityEngine;

public class CubeCarController : MonoBehaviour
{
    public float throttle = 0f;
    public float breaks = 0f;
    public float steer = 0f;

    // Update is called once per frame
    void Update ()
    {
        throttle = PlayerInput.Instance.Throttle;
        breaks = PlayerInput.Instance.Brakes;
        steer = PlayerInput.Instance.Steer;
    }
}
