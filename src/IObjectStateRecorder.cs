/// <summary>
/// Rewind recorder: initialise with a buffer length in seconds, record or set frames by time, and
/// start or stop rewinding.
/// </summary>
public interface IObjectStateRecorder
{
	IObjectState ObjectState { get; }

	float BufferLengthSeconds { get; }

	void InitObject(float bufferLengthSeconds);

	void StartRewind(float time);

	void StopRewind(float time);

	void RecordFrame(float time);

	void SetFrame(float time);

	void Reset();
}
