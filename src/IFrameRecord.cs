/// <summary>
/// Recorded frame that carries its timestamp in a settable FrameTime.
/// </summary>
public interface IFrameRecord
{
	float FrameTime { get; set; }
}
