/*
 * Turns a DynamicDpad on the same object into two three-step inputs, throttle and tail rotor, and
 * steers the object's heading. Start finds the pad and adds two InputControll components, which
 * Update then indexes. Each axis beyond ±0.5 becomes exactly +1 or -1, and anything smaller
 * becomes 0. The heading follows the pad, or a separate rotation pad when one is set.
 */
using UnityEngine;

public class ThrottleTailController : MonoBehaviour
{
    public Camera mainCamera;
    public float cameraHeight = 10;
    public float movementSpeed = 10;
    public float turnSpeed = 10;
    public DynamicDpad rotationDpad;
    private InputControll[] inputControll;
    private DynamicDpad dpad;
    private CharacterController controller;


    private void Start()
    {
        dpad = gameObject.GetComponent<DynamicDpad>();


        // The components are created here: index 0 is throttle from the y axis, and index 1 is
        // tail rotor from the x axis.
        inputControll = new InputControll[2];
        for (int i = 0; i < inputControll.Length; i++)
        {
            inputControll[i] = gameObject.AddComponent<InputControll>();
        }

        inputControll[0].name = "Throttle";
        inputControll[1].name = "TailRotor";


    }


    private void Update()
    {
        var dt = Time.deltaTime;

        if (dpad != null)
        {
            var direction = new Vector3(dpad.Axes.x * movementSpeed * dt, 0, dpad.Axes.y * movementSpeed * dt);

            // Without a HeliController instance this return skips the inputs and both rotation
            // blocks for the frame.
            if (HeliController.Instance == null)
                return;
            
            
            // The pad's value is quantised. For example, 0.7 gives 1, 0.3 gives 0 and -0.6 gives
            // -1.
            if (dpad.Axes.x > 0.5f)            
                inputControll[1].Value = 1;          
            else if (dpad.Axes.x < -0.5f)            
                inputControll[1].Value = -1;           
            else            
                inputControll[1].Value = 0;
            

            if (dpad.Axes.y > 0.5f)            
                inputControll[0].Value = 1;           
            else if (dpad.Axes.y < -0.5f)           
                inputControll[0].Value = -1;           
            else            
                inputControll[0].Value = 0;
            

            // The zero check keeps LookRotation from getting a zero vector, and this branch steers
            // only when no rotation pad is assigned.
            if (direction.sqrMagnitude != 0 && rotationDpad == null)
            {
                var rot = new Quaternion();
                rot = Quaternion.LookRotation(direction);
                transform.rotation = Quaternion.Slerp(transform.rotation, rot, dt * turnSpeed);
            }
        }

        // The rotation pad turns the object only while it reports input. The Slerp factor
        // dt*turnSpeed moves the object part of the way toward that direction each frame.
        if (rotationDpad != null && rotationDpad.HasNonZeroInput)
        {
            var direction = new Vector3(rotationDpad.Axes.x, 0, rotationDpad.Axes.y);
            var rot = new Quaternion();
            rot = Quaternion.LookRotation(direction);
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, dt * turnSpeed);
        }
    }
}
