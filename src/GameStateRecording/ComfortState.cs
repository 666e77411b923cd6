/*
 * Records the comfort score and the three bonus flags as time-stamped changes, and writes them
 * back into ComfortPoints.Instance during rewind. ComfortStateRecorder caches the last recorded
 * values, and each recorded frame appends only the values that differ to the four trackers in
 * ComfortState. SetFrame reads the trackers at a given time and pushes the values out, while
 * StopRewind cuts the trackers at the stop time. InitObject must run first because it builds the
 * state and its trackers.
 */
using System;
using UnityEngine;
using ParkingGame.Scoring;

namespace GameStateRecording
{
	[Serializable]
	public class EmptyStateRecord : IFrameRecord 
	{
		public EmptyStateRecord()
		{
			FrameTime = -1f;
		}

		public float FrameTime
		{
			get;
			set;
		}
	}

	[Serializable]
	public class ComfortState : IObjectState
	{
		public ValueChangeTracker<float> currentPoints;
		public ValueChangeTracker<bool> seatbeltBonusGranted;
		public ValueChangeTracker<bool> headLightsBonusGranted;
		public ValueChangeTracker<bool> wipersBonusGranted;

		/// <summary>
		/// A fixed-size pool sized by InitObject. Each record carries only a frame time, because
		/// the comfort values live in the trackers and SetRecordValue copies nothing into records.
		/// </summary>
		public EmptyStateRecord[] records;

		public ComfortState(int recordsBufferSize)
		{
			records = new EmptyStateRecord[recordsBufferSize];

			for (int i = 0; i < recordsBufferSize; ++i)
			{
				records[i] = new EmptyStateRecord();
			}
		}

		public void Clear()
		{
			// Passes -1, the same cut StopRewind makes at a rewind time, placed before the time 0
			// that InitVariables seeds.
			currentPoints.RemoveToTime(-1f);
			seatbeltBonusGranted.RemoveToTime(-1f);
			headLightsBonusGranted.RemoveToTime(-1f);
			wipersBonusGranted.RemoveToTime(-1f);
		}
	}

	public class ComfortStateRecorder : IntervalFrameRecorder<EmptyStateRecord>
	{
		private ComfortState _comfortState;

		/// <summary>
		/// These hold the last values written to a tracker or restored by SetFrame.
		/// RecordFrameContinuous compares the live values against them to detect changes.
		/// </summary>
		private float _currentPoints;
		private bool _seatbeltBonusGranted;
		private bool _headLightsBonusGranted;
		private bool _wipersBonusGranted;

		public override IObjectState ObjectState
		{
			get 
			{ 
				return _comfortState;
			}
		}

		public override EmptyStateRecord[] Records
		{
			get 
			{ 
				return _comfortState.records;
			}
		}

		#region MonoBehaviour
		private void OnEnable()
		{
			// Registers only while recording is enabled, but OnDisable deregisters whenever the
			// global recorder exists.
			if (GameStateRecorder.Instance != null && GameStateRecorder.Instance.RecordingEnabled)
			{
				GameStateRecorder.Instance.RegisterRecorder(this);
			}
		}

		private void OnDisable()
		{
			if (GameStateRecorder.Instance != null)
			{
				GameStateRecorder.Instance.DeregisterRecorder(this);
			}

			RestartClear();
		}
		#endregion


		public override void InitObject(float bufferLengthSeconds)
		{
			// Rebuilds only on first use or when the buffer length changes. A repeated call with
			// the same length keeps the existing history.
			if ((_comfortState == null) || (BufferLengthSeconds != bufferLengthSeconds)) 
			{
				base.InitObject(bufferLengthSeconds);

				// Makes one record per interval, rounded up: 10 s at a 0.3 s interval gives 33.3,
				// so 34 records.
				_comfortState = new ComfortState(Mathf.CeilToInt(BufferLengthSeconds / recordInterval));

				CreateValueTrackers();
			}
		}

		/// <summary>
		/// Records current game state frame.
		/// </summary>
		/// <param name="time"> Current game time.</param>
		public override void RecordFrame(float time)
		{
			if (_comfortState != null) 
			{
				RecordFrameContinuous(time);
			}
		}

		/// <summary>
		/// Sets state of the object.
		/// </summary>
		/// <param name="time"> Game time.</param>
		public override void SetFrame(float time)
		{
			SetVehicleParamsState(time);
			base.SetFrame(time);
		}

        public override void StartRewind(float time)
		{
			base.StartRewind(time);

			// Stores any pending changes at the rewind start, so the trackers include the values
			// that were current when the rewind began.
			RecordFrameContinuous(time);
		}

		#region Public interface
		public void RestartClear ()
		{
			Reset();

			if (_comfortState != null) 
			{
                _comfortState.Clear();
			}
		}

        public override void StopRewind(float time)
		{
			// Cuts the trackers at the stop time, then reloads the cache from ComfortPoints so the
			// next frame compares against live values. This assumes InitObject has run and
			// ComfortPoints.Instance exists.
			_comfortState.currentPoints.RemoveToTime(time);         
			_comfortState.seatbeltBonusGranted.RemoveToTime(time);
			_comfortState.headLightsBonusGranted.RemoveToTime(time);
			_comfortState.wipersBonusGranted.RemoveToTime(time);

            _currentPoints = ComfortPoints.Instance.currentPoints;
            _seatbeltBonusGranted = ComfortPoints.Instance.SeatbeltBonusGranted;
            _headLightsBonusGranted = ComfortPoints.Instance.HeadLightsBonusGranted;
            _wipersBonusGranted = ComfortPoints.Instance.WipersBonusGranted;
		}
		#endregion

		#region Private methods
		private void CreateValueTrackers()
		{
			_comfortState.currentPoints = new ValueChangeTracker<float>();
			_comfortState.seatbeltBonusGranted = new ValueChangeTracker<bool>();
			_comfortState.headLightsBonusGranted = new ValueChangeTracker<bool>();
			_comfortState.wipersBonusGranted = new ValueChangeTracker<bool>();
		}
		#endregion

		public void InitVariables()
		{
			if(ComfortPoints.Instance != null)
			{
				_currentPoints = ComfortPoints.Instance.currentPoints;
				_seatbeltBonusGranted = ComfortPoints.Instance.SeatbeltBonusGranted;
				_headLightsBonusGranted = ComfortPoints.Instance.HeadLightsBonusGranted;
				_wipersBonusGranted = ComfortPoints.Instance.WipersBonusGranted;

				// Seeds each tracker with the current values at time 0. This requires InitObject
				// to have built the trackers, and nothing is seeded when ComfortPoints.Instance is
				// null.
				_comfortState.currentPoints.AddChange(0f, _currentPoints);
				_comfortState.seatbeltBonusGranted.AddChange(0f, _seatbeltBonusGranted);
				_comfortState.headLightsBonusGranted.AddChange(0f, _headLightsBonusGranted);
				_comfortState.wipersBonusGranted.AddChange(0f, _wipersBonusGranted);
			}
		}

		protected override void SetObjectState(EmptyStateRecord record, EmptyStateRecord recordNext, float interpolationProgress)
		{
		}

		private void SetVehicleParamsState(float time)
		{
			_currentPoints = _comfortState.currentPoints.GetValue(time);
			_seatbeltBonusGranted = _comfortState.seatbeltBonusGranted.GetValue(time);
			_headLightsBonusGranted = _comfortState.headLightsBonusGranted.GetValue(time);
			_wipersBonusGranted = _comfortState.wipersBonusGranted.GetValue(time);


			// The cache was updated first, so it equals what ComfortPoints now holds. Recording
			// after a rewind therefore does not log the restored values as new changes.
			ComfortPoints.Instance.currentPoints = _currentPoints;
			ComfortPoints.Instance.SeatbeltBonusGranted = _seatbeltBonusGranted;
			ComfortPoints.Instance.HeadLightsBonusGranted = _headLightsBonusGranted;
			ComfortPoints.Instance.WipersBonusGranted = _wipersBonusGranted;
		}

		protected override void SetRecordValue(float time, ref EmptyStateRecord record)
		{
		}

		private void RecordFrameContinuous(float time)
		{
			// Values are compared exactly. For example, with 10 cached, a frame at t=2 reading 10
			// adds nothing, while one at t=3 reading 12 adds (3, 12) and caches 12.
			if(_currentPoints != ComfortPoints.Instance.currentPoints)
			{
				_currentPoints = ComfortPoints.Instance.currentPoints;
				_comfortState.currentPoints.AddChange(time, _currentPoints);	
			}

			if(_seatbeltBonusGranted != ComfortPoints.Instance.SeatbeltBonusGranted)
			{
				_seatbeltBonusGranted = ComfortPoints.Instance.SeatbeltBonusGranted;
				_comfortState.seatbeltBonusGranted.AddChange(time, _seatbeltBonusGranted);
			}

			if(_headLightsBonusGranted != ComfortPoints.Instance.HeadLightsBonusGranted)
			{
				_headLightsBonusGranted = ComfortPoints.Instance.HeadLightsBonusGranted;
				_comfortState.headLightsBonusGranted.AddChange(time, _headLightsBonusGranted);
			}

			if(_wipersBonusGranted != ComfortPoints.Instance.WipersBonusGranted)
			{
				_wipersBonusGranted = ComfortPoints.Instance.WipersBonusGranted;
				_comfortState.wipersBonusGranted.AddChange(time, _wipersBonusGranted);
			}
		}
	}
}
