/*
 * Turns a DynamicDpad on the same object into two analogue cyclic inputs and steers the object's
 * heading. Start finds the pad and adds two InputControll components, and Update must come after
 * it because it indexes that array. Each frame the pad's x and y axes, with a small dead zone, go
 * to the horizontal and vertical inputs. The object also turns toward the pad's direction, or
 * toward a second rotation pad's direction when one is assigned.
 */
using UnityEngine;

public class CyclicController : MonoBehaviour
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


        // The InputControll components are created here at runtime. Index 0 takes the pad's
        // vertical axis and index 1 its horizontal axis.
        inputControll = new InputControll[2];
        for (int i = 0; i < inputControll.Length; i++)
        {
            inputControll[i] = gameObject.AddComponent<InputControll>();
        }

        inputControll[0].name = "CyclicUpDown";
        inputControll[1].name = "CyclicLeftRight";


    }


    private void Update()
    {
        var dt = Time.deltaTime;

        if (dpad != null)
        {
            // LookRotation only uses this vector's direction, so scaling by speed and dt does not
            // change the heading. The vector is zero when both axes are zero.
            var direction = new Vector3(dpad.Axes.x * movementSpeed * dt, 0, dpad.Axes.y * movementSpeed * dt);

            // Returning here ends the whole Update. Without a HeliController instance the inputs
            // are not refreshed and the rotation-pad turning further down is skipped too.
            if (HeliController.Instance == null)
                return;
                
            // This is a dead zone of ±0.1, and values outside it pass through unchanged. For
            // example, 0.08 gives 0 and -0.4 gives -0.4.
            if (dpad.Axes.x > 0.1f)                   
                inputControll[1].Value = dpad.Axes.x;               
            else if (dpad.Axes.x < -0.1f)            
                inputControll[1].Value = dpad.Axes.x;           
            else            
                inputControll[1].Value = 0;
            

            if (dpad.Axes.y > 0.1f)            
                inputControll[0].Value = dpad.Axes.y;            
            else if (dpad.Axes.y < -0.1f)            
                inputControll[0].Value = dpad.Axes.y;           
            else            
                inputControll[0].Value = 0;
            

            // The main pad steers only when there is no rotation pad. The zero check keeps
            // LookRotation from getting a zero vector.
            if (direction.sqrMagnitude != 0 && rotationDpad == null)
            {
                var rot = new Quaternion();
                rot = Quaternion.LookRotation(direction);
                // Each frame the rotation moves by the fraction dt*turnSpeed of the remaining
                // angle. At 60 fps and turnSpeed 10 that is about 0.17 per frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, rot, dt * turnSpeed);
            }
        }

        if (rotationDpad != null && rotationDpad.HasNonZeroInput)
        {
            var direction = new Vector3(rotationDpad.Axes.x, 0, rotationDpad.Axes.y);
            var rot = new Quaternion();
            rot = Quaternion.LookRotation(direction);
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, dt * turnSpeed);
        }
    }
}
