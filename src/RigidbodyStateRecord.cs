using System;
using UnityEngine;

/// <summary>
/// One recorded frame of a Rigidbody: local pose and speeds, as plain floats.
/// </summary>
[Serializable]
public class RigidbodyStateRecord : IFrameRecord
{
	public float bodyPositionX;
	public float bodyPositionY;
	public float bodyPositionZ;
	public float bodyRotationX;
	public float bodyRotationY;
	public float bodyRotationZ;
	public float bodyRotationW;
	public float velocityX;
	public float velocityY;
	public float velocityZ;
	public float angularVelocityX;
	public float angularVelocityY;
	public float angularVelocityZ;

	public RigidbodyStateRecord()
	{
		FrameTime = -1f;
	}

	public float FrameTime { get; set; }

	public void SetRecordValue(float time, Rigidbody body)
	{
		FrameTime = time;
		Vector3 position = body.transform.localPosition;
		Quaternion rotation = body.transform.localRotation;
		Vector3 velocity = body.velocity;
		Vector3 angularVelocity = body.angularVelocity;
		bodyPositionX = position.x;
		bodyPositionY = position.y;
		bodyPositionZ = position.z;
		bodyRotationX = rotation.x;
		bodyRotationY = rotation.y;
		bodyRotationZ = rotation.z;
		bodyRotationW = rotation.w;
		velocityX = velocity.x;
		velocityY = velocity.y;
		velocityZ = velocity.z;
		angularVelocityX = angularVelocity.x;
		angularVelocityY = angularVelocity.y;
		angularVelocityZ = angularVelocity.z;
	}
}
