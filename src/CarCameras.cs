using UnityEngine;

/// <summary>
/// Follow camera: looks at target from distance units away, pitchAngle degrees above the horizon
/// and yawAngle degrees around the target's heading (yaw 0 is behind it, 180 in front, 90 on its
/// left). Update keeps distance and pitch inside their limits; LateUpdate eases the camera there,
/// distanceDamping and rotationDampening being the share of the gap closed per second.
/// </summary>
public class CarCameras : MonoBehaviour
{
	public Transform target;

	public float distance = 20f;
	public float distanceMin = 10f;
	public float distanceMax = 100f;
	public float distanceDamping = 2f;

	public float pitchAngle = 30f;
	public float pitchAngleMin = 5f;
	public float pitchAngleMax = 90f;

	public float yawAngle;
	public float rotationDampening = 3f;

	[HideInInspector]
	public Transform myTransform;

	/// <summary>
	/// The target the camera was last placed at; a new target is jumped to, not eased to.
	/// </summary>
	[HideInInspector]
	public Transform mtarget;

	private float currentDistance;

	public virtual void Start()
	{
		myTransform = transform;
		if (target != null)
		{
			Snap();
		}
	}

	public virtual void Update()
	{
		distance = Mathf.Clamp(distance, distanceMin, distanceMax);
		pitchAngle = Mathf.Clamp(pitchAngle, pitchAngleMin, pitchAngleMax);
	}

	public virtual void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		if (target != mtarget)
		{
			Snap();
			return;
		}
		float dt = Time.deltaTime;
		currentDistance = Mathf.Lerp(currentDistance, distance, distanceDamping * dt);
		Place(Quaternion.Slerp(myTransform.rotation, TargetRotation, rotationDampening * dt));
	}

	private Quaternion TargetRotation
	{
		get { return Quaternion.Euler(pitchAngle, target.eulerAngles.y + yawAngle, 0f); }
	}

	private void Snap()
	{
		mtarget = target;
		currentDistance = distance;
		Place(TargetRotation);
	}

	/// <summary>
	/// The camera looks along rotation at the target from currentDistance away.
	/// </summary>
	private void Place(Quaternion rotation)
	{
		myTransform.rotation = rotation;
		myTransform.position = target.position - rotation * Vector3.forward * currentDistance;
	}
}
