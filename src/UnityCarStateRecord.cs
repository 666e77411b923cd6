using System;

/// <summary>
/// One recorded frame of a UnityCar vehicle, with a slot per wheel for its rotation angle.
/// </summary>
[Serializable]
public class UnityCarStateRecord : IFrameRecord
{
	public float[] wheelRotations;

	public UnityCarStateRecord(int vehicleWheelsCount)
	{
		FrameTime = -1f;
		wheelRotations = new float[vehicleWheelsCount];
	}

	public float FrameTime { get; set; }
}
