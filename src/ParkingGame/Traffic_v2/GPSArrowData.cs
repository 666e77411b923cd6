/*
 * Declares a mutable value struct holding one GPS arrow's ids, transform, timing, distance and
 * ArrowState.
 */
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
	public struct GPSArrowData
	{
		public int groupId;
		public int pointId;
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 childRotation;
		public float time;
		public float distance;
		public ArrowState state;
	}
}
