using System;
using System.Collections.Generic;
using ParkingGame.Gameplay;
using UnityEngine;

/// <summary>
/// Records every registered recorder each frame while a round is played, and rewinds them: while
/// rewinding the game is paused and SetTime puts all recorded objects where they were at that time;
/// StopRewind resumes the round from the chosen time (or from the newest one).
/// </summary>
public class GameStateRecorder : MonoBehaviour
{
	public enum RecorderState
	{
		Idle,
		Rewinding
	}

	/// <summary>
	/// How a rewind ends: play on from the time set while rewinding, or go back to the newest
	/// recorded time and play on from there.
	/// </summary>
	public enum StopRewindMethod
	{
		ContinueFromSetTime,
		ReturnToRecordingEnd
	}

	public static GameStateRecorder Instance { get; private set; }

	[SerializeField]
	private bool recordingEnabled = true;

	/// <summary>
	/// How far back a rewind can go, in seconds.
	/// </summary>
	public float bufferLengthSeconds = 10f;

	/// <summary>
	/// The round time span the recorders hold; recordingEndTime is the present of the round.
	/// </summary>
	public float recordingStartTime;
	public float recordingEndTime;

	public event Action<RecorderState> StateChanged;
	public event Action<bool> RewindOnDemandStateChanged;
	public event Action<float> TimeSet;

	private readonly List<IObjectStateRecorder> recorders = new List<IObjectStateRecorder>();
	private float rewindTime;
	private bool rewindOnDemand;
	private Vehicle vehicle;

	public bool RecordingEnabled
	{
		get { return recordingEnabled; }
	}

	public RecorderState State { get; private set; }

	private void Awake()
	{
		Instance = this;
		State = RecorderState.Idle;
	}

	private void Start()
	{
		if (GameManager.Instance != null)
		{
			GameManager.Instance.GameStarted += HandleGameStarted;
			GameManager.Instance.GameRestart += HandleGameRestart;
		}
	}

	private void OnDestroy()
	{
		if (GameManager.Instance != null)
		{
			GameManager.Instance.GameStarted -= HandleGameStarted;
			GameManager.Instance.GameRestart -= HandleGameRestart;
		}
		if (vehicle != null)
		{
			vehicle.VehicleCollision -= HandleVehicleCollision;
		}
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private void LateUpdate()
	{
		if (!recordingEnabled || State != RecorderState.Idle || GameManager.Instance == null
			|| GameManager.Instance.GameState != GameState.Playing || GameManager.Instance.IsPaused)
		{
			return;
		}
		recordingEndTime += Time.deltaTime;
		recordingStartTime = Mathf.Max(0f, recordingEndTime - bufferLengthSeconds);
		for (int i = 0; i < recorders.Count; i++)
		{
			recorders[i].RecordFrame(recordingEndTime);
		}
	}

	/// <summary>
	/// Adds a recorder (once) and sizes its buffer.
	/// </summary>
	public void RegisterRecorder(IObjectStateRecorder recorder)
	{
		if (!recorders.Contains(recorder))
		{
			recorder.InitObject(bufferLengthSeconds);
			recorders.Add(recorder);
		}
	}

	public void DeregisterRecorder(IObjectStateRecorder recorder)
	{
		recorders.Remove(recorder);
	}

	/// <summary>
	/// Pauses the round and lets SetTime move through the recorded span.
	/// </summary>
	public void StartRewind()
	{
		if (!recordingEnabled || State == RecorderState.Rewinding)
		{
			return;
		}
		SetRewindOnDemand(false);
		if (GameManager.Instance != null)
		{
			GameManager.Instance.PauseLevel(true);
		}
		rewindTime = recordingEndTime;
		for (int i = 0; i < recorders.Count; i++)
		{
			recorders[i].StartRewind(recordingEndTime);
		}
		SetState(RecorderState.Rewinding);
	}

	/// <summary>
	/// Puts every recorded object where it was at time (kept within the recorded span).
	/// </summary>
	public void SetTime(float time)
	{
		if (State != RecorderState.Rewinding)
		{
			return;
		}
		rewindTime = Mathf.Clamp(time, recordingStartTime, recordingEndTime);
		for (int i = 0; i < recorders.Count; i++)
		{
			recorders[i].SetFrame(rewindTime);
		}
		if (TimeSet != null)
		{
			TimeSet(rewindTime);
		}
	}

	/// <summary>
	/// Ends the rewind and resumes the round; what was recorded after the resume time is dropped.
	/// </summary>
	public void StopRewind(StopRewindMethod method)
	{
		if (State != RecorderState.Rewinding)
		{
			return;
		}
		if (method == StopRewindMethod.ReturnToRecordingEnd)
		{
			SetTime(recordingEndTime);
		}
		for (int i = 0; i < recorders.Count; i++)
		{
			recorders[i].StopRewind(rewindTime);
		}
		recordingEndTime = rewindTime;
		recordingStartTime = Mathf.Max(0f, recordingEndTime - bufferLengthSeconds);
		if (GameManager.Instance != null)
		{
			GameManager.Instance.PauseLevel(false);
		}
		SetState(RecorderState.Idle);
	}

	private void SetState(RecorderState state)
	{
		State = state;
		if (StateChanged != null)
		{
			StateChanged(state);
		}
	}

	private void SetRewindOnDemand(bool state)
	{
		if (rewindOnDemand != state)
		{
			rewindOnDemand = state;
			if (RewindOnDemandStateChanged != null)
			{
				RewindOnDemandStateChanged(state);
			}
		}
	}

	/// <summary>
	/// A new round records from time 0, with a first record of every object at the start.
	/// </summary>
	private void HandleGameStarted()
	{
		ResetRecording();
		for (int i = 0; i < recorders.Count; i++)
		{
			recorders[i].RecordFrame(0f);
		}
		if (vehicle != GameManager.Instance.Vehicle)
		{
			if (vehicle != null)
			{
				vehicle.VehicleCollision -= HandleVehicleCollision;
			}
			vehicle = GameManager.Instance.Vehicle;
			if (vehicle != null)
			{
				vehicle.VehicleCollision += HandleVehicleCollision;
			}
		}
	}

	private void HandleGameRestart()
	{
		ResetRecording();
	}

	private void ResetRecording()
	{
		recordingStartTime = 0f;
		recordingEndTime = 0f;
		for (int i = 0; i < recorders.Count; i++)
		{
			recorders[i].Reset();
		}
		SetRewindOnDemand(false);
		if (State != RecorderState.Idle)
		{
			SetState(RecorderState.Idle);
		}
	}

	/// <summary>
	/// A crash during the round offers the rewind (the rewind-on-demand button shows) until the next
	/// rewind or round.
	/// </summary>
	private void HandleVehicleCollision(Collision collision)
	{
		if (recordingEnabled && State == RecorderState.Idle && GameManager.Instance.GameState == GameState.Playing)
		{
			SetRewindOnDemand(true);
		}
	}
}
