/*
 * Rotates this object from the DynamicDpad's axes in one of three modes: yaw and pitch, yaw only,
 * or pitch only. Pitch is accumulated and clamped between minimumY and maximumY.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
	public RotationAxes axes = RotationAxes.MouseXAndY;

	public float sensitivityX = 15F;
	public float sensitivityY = 15F;

	public float minimumX = -360F;
	public float maximumX = 360F;

	public float minimumY = -60F;
	public float maximumY = 60F;

	private float rotationY = 0F;

	private DynamicDpad dpad;

	private void Awake()
	{
		dpad = gameObject.GetComponent<DynamicDpad>();
	}

	private void Update()
	{
		if (axes == RotationAxes.MouseXAndY)
		{
			float rotationX = 0;
			if (dpad != null)
			{
				// Yaw is the current angle plus axis times sensitivity. For example, an axis of
				// 0.5 with sensitivity 15 adds 7.5 degrees per frame.
				rotationX = transform.localEulerAngles.y + dpad.Axes.x * sensitivityX;
				// Pitch is kept in a field because Euler angles read back wrap into the 0–360
				// range, which would break the clamp.
				rotationY += dpad.Axes.y * sensitivityY;
			}

			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

			// Pitch is negated, so a positive y axis gives a negative x rotation.
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
		}
		else if (axes == RotationAxes.MouseX)
		{
			if (dpad != null)
			{
				transform.Rotate(0, dpad.Axes.x * sensitivityX, 0);
			}
		}
		else
		{
			if (dpad != null)
			{
				rotationY += dpad.Axes.y * sensitivityY;
			}

			// The clamp limits the stored pitch, for example 70 becomes 60 with the defaults.
			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
	}

	private void Start()
	{
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
		{
			// Physics then cannot rotate the body, so only this script turns it.
			GetComponent<Rigidbody>().freezeRotation = true;
		}
	}

	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
}
