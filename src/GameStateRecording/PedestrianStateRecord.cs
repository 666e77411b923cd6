/*
 * Holds one pedestrian frame: SetRecordValue stamps it with the round time and copies a world
 * position and rotation into plain float fields.
 */
using System;
using UnityEngine;

namespace GameStateRecording
{
	/// <summary>
	/// One recorded frame of a pedestrian: world position and rotation, as plain floats.
	/// </summary>
	[Serializable]
	public class PedestrianStateRecord : IFrameRecord
	{
		public float positionX;
		public float positionY;
		public float positionZ;
		public float rotationX;
		public float rotationY;
		public float rotationZ;
		public float rotationW;

		public PedestrianStateRecord()
		{
			// The time stays -1 until SetRecordValue writes the record, so it differs from any
			// recorded round time, since those start at 0.
			FrameTime = -1f;
		}

		public float FrameTime { get; set; }

		public void SetRecordValue(float time, Vector3 position, Quaternion rotation)
		{
			FrameTime = time;
			positionX = position.x;
			positionY = position.y;
			positionZ = position.z;
			// The rotation is kept as its four quaternion parts, not as angles.
			rotationX = rotation.x;
			rotationY = rotation.y;
			rotationZ = rotation.z;
			rotationW = rotation.w;
		}
	}
}
