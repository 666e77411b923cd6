/*
 * Records a pedestrian's pose and behaviour state so it can be rewound. Position and rotation go
 * into a fixed ring of records taken at intervals, while flags, velocity, animator state and route
 * data are stored in ValueChangeTracker instances only when they change. RecordFrame always runs
 * RecordFrameContinuous, which diffs cached fields against the child's PedestrianBehaviour, and
 * adds an interval snapshot only while the pedestrian is active and initialized. During rewind,
 * SetFrame writes the tracked values back before the base pass places the transform. StopRewind
 * reads the tracked state, calls RemoveToTime on every tracker and reloads the caches from the
 * behaviour. InitObject must run before InitVariables, because InitVariables writes into the
 * trackers that InitObject creates.
 */
using UnityEngine;
using ParkingGame.Traffic_v2;

namespace GameStateRecording
{
	public class PedestrianStateRecorder : IntervalFrameRecorder<PedestrianStateRecord>
	{
		/// <summary>
		/// Holds the record buffer and all change trackers. It stays null until InitObject runs.
		/// </summary>
		private PedestrianState _pedestrianState;
		/// <summary>
		/// These cached last-recorded values let RecordFrameContinuous add a tracker entry only
		/// when the behaviour's value differs from them.
		/// </summary>
		private bool _crashed;
		private bool _initialized;
		private bool _isActive;
		private float _velocity;
		private float _invisibleStartTime;
		private float _animationTime;
		private int _nextGroup;
		private int _animatorState;
		private TrafficLineGroup _currentGroup;
		private TrafficPointData _currentPoint;
		private TrafficPointData _nextPoint;
		private PedestrianBehaviour _pedestrianBehaviour;
		private GameObject _object;

		public override IObjectState ObjectState => _pedestrianState;
		public override PedestrianStateRecord[] Records => _pedestrianState.records;

		protected override void Awake()
		{
			// The pedestrian is assumed to be child 0. Its active state is what isActive tracks,
			// and deactivating the child does not fire this component's OnDisable.
			_object = transform.GetChild(0).gameObject;
			_pedestrianBehaviour = _object.GetComponent<PedestrianBehaviour>();
		}

		private void OnEnable()
		{
			// Registration happens only when the global recorder exists and recording is on.
			// OnDisable deregisters whenever the instance exists and clears the stored history.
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
        
		public override void InitObject(float bufferLengthSeconds)
		{
			// The state is rebuilt only on the first call or when the buffer length changes, and
			// rebuilding discards all earlier history. The slot count is ceil(length / interval),
			// so 10 s at a 0.1 s interval gives 100 records.
			if (_pedestrianState == null || BufferLengthSeconds != bufferLengthSeconds)
			{
				base.InitObject(bufferLengthSeconds);
                
				_pedestrianState = new PedestrianState(Mathf.CeilToInt(BufferLengthSeconds / recordInterval));
				CreateValueTrackers();
			}
		}
        public override void RecordFrame(float time)
        {
			// Without a behaviour on the child, nothing is recorded at all.
			if (_pedestrianBehaviour != null)
			{
				// Interval snapshots need an active, initialized pedestrian. Change tracking still
				// runs here so that activation and initialization transitions are captured.
				if (_isActive && _initialized)
				{
					base.RecordFrame(time);
				}
				RecordFrameContinuous(time);
			}
		}
		
		public override void SetFrame(float time)
		{
			// SetObjectState returns early unless the child is active and Initialized, so those
			// values are restored before the base pass that applies the transform.
			SetVehicleParamsState(time);
			base.SetFrame(time);
		}

		public override void StartRewind(float time)
		{
			base.StartRewind(time);
			// Captures any changes made since the last frame at the rewind start time, before
			// playback begins.
			RecordFrameContinuous(time);
			if(_pedestrianBehaviour != null)
			{
				_pedestrianBehaviour.OnStartTimeRewind();
			}
		}
		
		public void RestartClear()
		{
			// The null check covers a recorder that is disabled before InitObject ever ran.
			Reset();
			if (_pedestrianState != null)
			{
				_pedestrianState.Clear();
			}
		}
		
        public override void StopRewind(float time)
        {
	        // isActive is read from the tracker before the trackers are trimmed. Initialized comes
	        // from the behaviour, which SetVehicleParamsState set during rewind.
	        _isActive = _pedestrianState.isActive.GetValue(time);
	        _object.SetActive(_isActive);
	        _initialized = _pedestrianBehaviour.Initialized;
	        PedestrianManager.Instance.UpdatePedestrianStatus(_pedestrianBehaviour,_isActive);
            _pedestrianState.crashed.RemoveToTime(time);
            _pedestrianState.initialized.RemoveToTime(time);
            _pedestrianState.isActive.RemoveToTime(time);
            _pedestrianState.velocity.RemoveToTime(time);
            _pedestrianState.invisibleStartTime.RemoveToTime(time);
            _pedestrianState.animationTime.RemoveToTime(time);
            _pedestrianState.nextGroup.RemoveToTime(time);
            _pedestrianState.animatorState.RemoveToTime(time);
            _pedestrianState.currentGroup.RemoveToTime(time);
            _pedestrianState.currentPoint.RemoveToTime(time);
            _pedestrianState.nextPoint.RemoveToTime(time);
            // An inactive pedestrian keeps its other caches unchanged. Only isActive and
            // initialized were refreshed above.
            if (!_isActive) return;
            
            // Reloading the caches from the behaviour means the next RecordFrameContinuous call
            // starts its comparisons from the restored state.
            _crashed = _pedestrianBehaviour.Crashed;
            _initialized = _pedestrianBehaviour.Initialized;
            _velocity = _pedestrianBehaviour.Velocity;
            _invisibleStartTime = _pedestrianBehaviour.InvisibleStartTime;
            _animationTime = _pedestrianBehaviour.Controller.GetCurrentAnimatorStateInfo(0).normalizedTime;
            _nextGroup = _pedestrianBehaviour.NextGroup;
            _animatorState = _pedestrianBehaviour.Controller.GetCurrentAnimatorStateInfo(0).fullPathHash;
            _currentGroup = _pedestrianBehaviour.CurrentGroup;
            _currentPoint = _pedestrianBehaviour.CurrentPoint;
            _nextPoint = _pedestrianBehaviour.NextPoint;
            // InitAfterTimeRewind is called only for a pedestrian that was initialized at the
            // restored time.
            if (_initialized)
            {
	            _pedestrianBehaviour.InitAfterTimeRewind();
            }
		}
        
        /// <summary>
        /// This field list is repeated in StopRewind, InitVariables, SetVehicleParamsState and
        /// RecordFrameContinuous, so adding a tracked value means changing all five.
        /// </summary>
        private void CreateValueTrackers()
        {
            _pedestrianState.crashed = new ValueChangeTracker<bool>();
            _pedestrianState.initialized = new ValueChangeTracker<bool>();
            _pedestrianState.isActive = new ValueChangeTracker<bool>();
            _pedestrianState.velocity = new ValueChangeTracker<float>();
            _pedestrianState.invisibleStartTime = new ValueChangeTracker<float>();
            _pedestrianState.animationTime = new ValueChangeTracker<float>();
            _pedestrianState.nextGroup = new ValueChangeTracker<int>();
            _pedestrianState.animatorState = new ValueChangeTracker<int>();
            _pedestrianState.currentGroup = new ValueChangeTracker<TrafficLineGroup>();
            _pedestrianState.currentPoint = new ValueChangeTracker<TrafficPointData>();
            _pedestrianState.nextPoint = new ValueChangeTracker<TrafficPointData>();
        }
		
		/// <summary>
		/// Seeds every tracker at time 0 with the current values so each has a starting entry. It
		/// fails if InitObject has not created the trackers yet.
		/// </summary>
		public void InitVariables()
		{
			if (_pedestrianBehaviour != null)
			{
				_crashed = _pedestrianBehaviour.Crashed;
				_initialized = _pedestrianBehaviour.Initialized;
				_isActive = _object.activeSelf;
				_velocity = _pedestrianBehaviour.Velocity;
				_invisibleStartTime = _pedestrianBehaviour.InvisibleStartTime;
				_animationTime = _pedestrianBehaviour.Controller.GetCurrentAnimatorStateInfo(0).normalizedTime;
				_nextGroup = _pedestrianBehaviour.NextGroup;
				_animatorState = _pedestrianBehaviour.Controller.GetCurrentAnimatorStateInfo(0).fullPathHash;
				_currentGroup = _pedestrianBehaviour.CurrentGroup;
				_currentPoint = _pedestrianBehaviour.CurrentPoint;
				_nextPoint = _pedestrianBehaviour.NextPoint;
				_pedestrianState.crashed.AddChange(0,_crashed);
				_pedestrianState.initialized.AddChange(0,_initialized);
				_pedestrianState.isActive.AddChange(0,_isActive);
				_pedestrianState.velocity.AddChange(0,_velocity);
				_pedestrianState.invisibleStartTime.AddChange(0,_invisibleStartTime);
				_pedestrianState.animationTime.AddChange(0,_animationTime);
				_pedestrianState.nextGroup.AddChange(0,_nextGroup);
				_pedestrianState.animatorState.AddChange(0,_animatorState);
				_pedestrianState.currentGroup.AddChange(0,_currentGroup);
				_pedestrianState.currentPoint.AddChange(0,_currentPoint);
				_pedestrianState.nextPoint.AddChange(0,_nextPoint);
			}
		}

		/// <summary>
		/// Interpolates linearly between two snapshots. For example, progress 0.25 between x = 0
		/// and x = 4 gives x = 1. With no next record, the first record is used as it is.
		/// </summary>
		protected override void SetObjectState(PedestrianStateRecord record, PedestrianStateRecord recordNext, float interpolationProgress)
		{
			if (!_object.activeSelf || !_pedestrianBehaviour.Initialized) return;
			Quaternion rot;
			Vector3 pos;
			rot = new Quaternion(record.rotationX, record.rotationY, record.rotationZ, record.rotationW);
			pos = new Vector3(record.positionX, record.positionY, record.positionZ);
			if (recordNext != null)
			{
				var rot2 = new Quaternion(recordNext.rotationX, recordNext.rotationY, recordNext.rotationZ, recordNext.rotationW);
				var pos2 = new Vector3(recordNext.positionX, recordNext.positionY, recordNext.positionZ);
				pos = Vector3.Lerp(pos, pos2, interpolationProgress);
				rot = Quaternion.Lerp(rot, rot2, interpolationProgress);
			}
				
			_pedestrianBehaviour.PedestrianTransform.position = pos;
			_pedestrianBehaviour.PedestrianTransform.rotation = rot;
		}

		/// <summary>
		/// Reads every tracker at the given time, pushes the values into the behaviour and updates
		/// the animator only once it is initialized.
		/// </summary>
		private void SetVehicleParamsState(float time)
		{
			_object.SetActive(_pedestrianState.isActive.GetValue(time));
			_initialized = _pedestrianState.initialized.GetValue(time);
			_crashed = _pedestrianState.crashed.GetValue(time);
			_velocity = _pedestrianState.velocity.GetValue(time);
			_invisibleStartTime = _pedestrianState.invisibleStartTime.GetValue(time);
			_animationTime = _pedestrianState.animationTime.GetValue(time);
			_nextGroup = _pedestrianState.nextGroup.GetValue(time);
			_animatorState = _pedestrianState.animatorState.GetValue(time);
			_currentGroup = _pedestrianState.currentGroup.GetValue(time);
			_currentPoint = _pedestrianState.currentPoint.GetValue(time);
			_nextPoint = _pedestrianState.nextPoint.GetValue(time);
			_pedestrianBehaviour.Crashed = _crashed;
			_pedestrianBehaviour.Initialized = _initialized;
			_pedestrianBehaviour.Velocity = _velocity;
			_pedestrianBehaviour.InvisibleStartTime = _invisibleStartTime;
			_pedestrianBehaviour.NextGroup = _nextGroup;
			if (_pedestrianBehaviour.Controller.isInitialized)
			{ 
				// The Move flag turns on above a velocity of 0.8, so a stored 0.5 plays the idle
				// branch. Play resumes the stored state hash at its stored normalized time.
				_pedestrianBehaviour.Controller.SetBool("Move", _velocity > 0.8f);
				_pedestrianBehaviour.Controller.Play(_animatorState, 0, _animationTime);
			}
			
			_pedestrianBehaviour.CurrentGroup = _currentGroup;
			_pedestrianBehaviour.CurrentPoint = _currentPoint;
			_pedestrianBehaviour.NextPoint = _nextPoint;
			
		}

		protected override void SetRecordValue(float time, ref PedestrianStateRecord record)
		{
			 // Position comes from PedestrianPosition and rotation from the behaviour's own
			 // transform.
			 record.SetRecordValue(time, _pedestrianBehaviour.PedestrianPosition, _pedestrianBehaviour.transform.rotation);
		}
		
		private void RecordFrameContinuous(float time)
		{
			if (_isActive != _object.activeSelf)
			{
				_isActive = _object.activeSelf;
				_pedestrianState.isActive.AddChange(time, _isActive);
				// When the pedestrian reappears, RecordFrameAtInterval is called with true at that
				// moment.
				if (_isActive)
				{
					RecordFrameAtInterval(time, true);
				}
			}

			if (_initialized != _pedestrianBehaviour.Initialized)
			{
				_initialized = _pedestrianBehaviour.Initialized;
				_pedestrianState.initialized.AddChange(time, _initialized);
			}
			// While inactive, no other value is compared, so the caches keep their last active
			// values.
			if (!_isActive) return;
			
			if (_crashed != _pedestrianBehaviour.Crashed)
			{
				_crashed = _pedestrianBehaviour.Crashed;
				_pedestrianState.crashed.AddChange(time, _crashed);
			}
			
			if (_velocity !=  _pedestrianBehaviour.Velocity)
			{
				_velocity = _pedestrianBehaviour.Velocity;
				_pedestrianState.velocity.AddChange(time, _velocity);
			}
			
			if (_invisibleStartTime != _pedestrianBehaviour.InvisibleStartTime)
			{
				_invisibleStartTime = _pedestrianBehaviour.InvisibleStartTime;
				_pedestrianState.invisibleStartTime.AddChange(time, _invisibleStartTime);
			}
			
			// normalizedTime advances as a clip plays, so this tracker usually gains an entry on
			// each frame of animation.
			if (_animationTime != _pedestrianBehaviour.Controller.GetCurrentAnimatorStateInfo(0).normalizedTime)
			{
				_animationTime = _pedestrianBehaviour.Controller.GetCurrentAnimatorStateInfo(0).normalizedTime;
				_pedestrianState.animationTime.AddChange(time, _animationTime);
			}
			
			if (_nextGroup != _pedestrianBehaviour.NextGroup)
			{
				_nextGroup = _pedestrianBehaviour.NextGroup;
				_pedestrianState.nextGroup.AddChange(time, _nextGroup);
			}
			
			if (_animatorState != _pedestrianBehaviour.Controller.GetCurrentAnimatorStateInfo(0).fullPathHash)
			{ 
				_animatorState = _pedestrianBehaviour.Controller.GetCurrentAnimatorStateInfo(0).fullPathHash;
				_pedestrianState.animatorState.AddChange(time, _animatorState);
			}
			
			if (_currentGroup != _pedestrianBehaviour.CurrentGroup)
			{
				_currentGroup = _pedestrianBehaviour.CurrentGroup;
				_pedestrianState.currentGroup.AddChange(time,  _currentGroup);
			}
			
			if (_currentPoint != _pedestrianBehaviour.CurrentPoint)
			{
				_currentPoint = _pedestrianBehaviour.CurrentPoint;
				_pedestrianState.currentPoint.AddChange(time,  _currentPoint);
			}
			
			if (_nextPoint != _pedestrianBehaviour.NextPoint)
			{
				_nextPoint = _pedestrianBehaviour.NextPoint;
				_pedestrianState.nextPoint.AddChange(time,  _nextPoint);
			}
		}
	}
}
