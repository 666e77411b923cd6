using UnityEngine;

/// <summary>
/// Base of the rewind recorders: keeps a ring of records, one taken every recordInterval seconds,
/// and restores the object at any time within the ring by interpolating between the two records
/// around it. Subclasses own the record buffer (Records), built in InitObject, and say how a record
/// is filled (SetRecordValue) and applied (SetObjectState).
/// </summary>
public abstract class IntervalFrameRecorder<T> : MonoBehaviour, IObjectStateRecorder where T : IFrameRecord
{
	/// <summary>
	/// Seconds between two records.
	/// </summary>
	public float recordInterval = 0.3f;

	/// <summary>
	/// Ring position of the newest record, and how many records the ring holds.
	/// </summary>
	private int newestIndex = -1;
	private int recordsCount;
	private float lastRecordTime;

	public abstract IObjectState ObjectState { get; }

	public abstract T[] Records { get; }

	public float BufferLengthSeconds { get; private set; }

	/// <summary>
	/// Registers with the game state recorder, which then calls InitObject.
	/// </summary>
	protected virtual void Awake()
	{
		GameStateRecorder.Instance.RegisterRecorder(this);
	}

	private void OnDestroy()
	{
		if (GameStateRecorder.Instance != null)
		{
			GameStateRecorder.Instance.DeregisterRecorder(this);
		}
	}

	/// <summary>
	/// Sets the buffer length and empties the ring; subclasses build Records right after.
	/// </summary>
	public virtual void InitObject(float bufferLengthSeconds)
	{
		BufferLengthSeconds = bufferLengthSeconds;
		Reset();
	}

	/// <summary>
	/// Forgets every record; the buffer itself is kept for reuse.
	/// </summary>
	public void Reset()
	{
		newestIndex = -1;
		recordsCount = 0;
		lastRecordTime = 0f;
	}

	public virtual void RecordFrame(float time)
	{
		RecordFrameAtInterval(time, false);
	}

	/// <summary>
	/// Takes a record when recordInterval has passed since the last one, or at once when forced.
	/// A record at the time of the newest one (or earlier) overwrites it, so frame times keep rising.
	/// When the ring is full the oldest record is reused.
	/// </summary>
	public void RecordFrameAtInterval(float time, bool forceRecord)
	{
		if (recordsCount > 0 && !forceRecord && time < lastRecordTime + recordInterval)
		{
			return;
		}
		T[] records = Records;
		if (recordsCount == 0 || time > lastRecordTime)
		{
			newestIndex = (newestIndex + 1) % records.Length;
			if (recordsCount < records.Length)
			{
				recordsCount++;
			}
		}
		T record = records[newestIndex];
		SetRecordValue(time, ref record);
		record.FrameTime = time;
		records[newestIndex] = record;
		lastRecordTime = time;
	}

	/// <summary>
	/// Puts the object where it was at time: between the last record at or before time and the
	/// one after it, or on the oldest record for a time before the ring begins.
	/// </summary>
	public virtual void SetFrame(float time)
	{
		if (recordsCount == 0)
		{
			return;
		}
		T[] records = Records;
		int oldestIndex = (newestIndex - recordsCount + 1 + records.Length) % records.Length;
		T record = records[oldestIndex];
		T recordNext = default(T);
		for (int i = 1; i < recordsCount; i++)
		{
			T candidate = records[(oldestIndex + i) % records.Length];
			if (candidate.FrameTime > time)
			{
				recordNext = candidate;
				break;
			}
			record = candidate;
		}
		float interpolationProgress = 0f;
		if (recordNext != null)
		{
			interpolationProgress = Mathf.Clamp01((time - record.FrameTime) / (recordNext.FrameTime - record.FrameTime));
		}
		SetObjectState(record, recordNext, interpolationProgress);
	}

	/// <summary>
	/// Records the state at the moment the rewind starts, so the newest record is exact.
	/// </summary>
	public virtual void StartRewind(float time)
	{
		RecordFrameAtInterval(time, true);
	}

	/// <summary>
	/// Drops the records after time, so recording goes on from there.
	/// </summary>
	public virtual void StopRewind(float time)
	{
		T[] records = Records;
		while (recordsCount > 0 && records[newestIndex].FrameTime > time)
		{
			newestIndex = (newestIndex - 1 + records.Length) % records.Length;
			recordsCount--;
		}
		lastRecordTime = recordsCount > 0 ? records[newestIndex].FrameTime : 0f;
	}

	/// <summary>
	/// Applies record, blended towards recordNext (null for the newest record) by interpolationProgress (0 to 1).
	/// </summary>
	protected abstract void SetObjectState(T record, T recordNext, float interpolationProgress);

	/// <summary>
	/// Fills record with the object's current state.
	/// </summary>
	protected abstract void SetRecordValue(float time, ref T record);
}
