using System;

namespace GameStateRecording
{
	/// <summary>
	/// One recorded frame of a traffic car, with a slot per wheel for its rotation angle.
	/// </summary>
	[Serializable]
	public class NewTrafficCarStateRecord : IFrameRecord
	{
		public float[] wheelRotations;

		public NewTrafficCarStateRecord(int carWheelsCount)
		{
			FrameTime = -1f;
			wheelRotations = new float[carWheelsCount];
		}

		public float FrameTime { get; set; }
	}
}
