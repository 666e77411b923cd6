using System;
using UnityEngine;

/// <summary>
/// One recorded frame of a Rigidbody: its local pose, as a moved object's record holds it, and its speeds, as plain floats.
/// </summary>
[Serializable]
public class RigidbodyStateRecord : MovingObjectStateRecord
{
	public float velocityX;
	public float velocityY;
	public float velocityZ;
	public float angularVelocityX;
	public float angularVelocityY;
	public float angularVelocityZ;

	public void SetRecordValue(float time, Rigidbody body)
	{
		SetRecordValue(time, body.transform);
		Vector3 velocity = body.velocity;
		Vector3 angularVelocity = body.angularVelocity;
		velocityX = velocity.x;
		velocityY = velocity.y;
		velocityZ = velocity.z;
		angularVelocityX = angularVelocity.x;
		angularVelocityY = angularVelocity.y;
		angularVelocityZ = angularVelocity.z;
	}
}
