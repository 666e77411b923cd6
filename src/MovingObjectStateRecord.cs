/*
 * Holds one frame of an object's local position and rotation as seven serializable floats plus its
 * frame time; SetRecordValue fills every field from a Transform at the given time.
 */
using System;
using UnityEngine;

/// <summary>
/// One recorded frame of a moved object: its local pose, as plain floats.
/// </summary>
[Serializable]
public class MovingObjectStateRecord : IFrameRecord
{
	public float bodyPositionX;
	public float bodyPositionY;
	public float bodyPositionZ;
	public float bodyRotationX;
	public float bodyRotationY;
	public float bodyRotationZ;
	public float bodyRotationW;

	public MovingObjectStateRecord()
	{
		// A new record keeps -1 until SetRecordValue stores a frame time.
		FrameTime = -1f;
	}

	public float FrameTime { get; set; }

	public void SetRecordValue(float time, Transform trans)
	{
		FrameTime = time;
		Vector3 position = trans.localPosition;
		Quaternion rotation = trans.localRotation;
		bodyPositionX = position.x;
		bodyPositionY = position.y;
		bodyPositionZ = position.z;
		// The rotation is kept as the quaternion's four components, not as Euler angles.
		bodyRotationX = rotation.x;
		bodyRotationY = rotation.y;
		bodyRotationZ = rotation.z;
		bodyRotationW = rotation.w;
	}
}
