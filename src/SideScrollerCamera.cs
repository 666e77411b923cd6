/*
 * Holds this object at a fixed height above the target and a fixed distance behind it on z, and
 * always aims it at the target.
 */
using UnityEngine;

/// <summary>
/// 一个简单的横版镜头系统
/// </summary>
public class SideScrollerCamera : MonoBehaviour
{
	public GameObject target; //镜头跟随的目标
	public float distance = 10; //镜头与目标的前后距离
	public float height = 10; //镜头与目标的距离

	private void Start()
	{
		UpdateCamera();
	}

	/// <summary>
	/// LateUpdate runs after the target has moved this frame, so the camera does not lag by a
	/// frame.
	/// </summary>
	private void LateUpdate()
	{
		UpdateCamera();
	}

	private void UpdateCamera()
	{
		if (target == null)
		{
			return;
		}

		//镜头永久不变的跟随目标
		transform.position = new Vector3(target.transform.position.x, target.transform.position.y + height,
			target.transform.position.z - distance);
		//镜头永久不变的朝向目标
		transform.rotation = Quaternion.LookRotation(target.transform.position - transform.position);
	}
}
