using System.Collections.Generic;
using ParkingGame.Traffic_v2;

namespace GameStateRecording
{
	/// <summary>
	/// Logs a traffic car's place on its route (the route, its lane group, the points still ahead on that group), its
	/// crossing, turn and waiting as time-stamped changes in a NewTrafficCarState, and puts them back on a rewind, so a
	/// rewound car goes on along its route. The car's pose is its MovingObjectStateRecorder's; it has no wheels to record.
	/// </summary>
	public class NewTrafficCarStateRecorder : IntervalFrameRecorder<NewTrafficCarStateRecord>
	{
		private NewTrafficCarState _state;
		private RouteWrapper _route;
		private TrafficCarBehaviour _car;

		public override IObjectState ObjectState => _state;
		public override NewTrafficCarStateRecord[] Records => _state.records;

		protected override void Awake()
		{
			_route = GetComponent<RouteWrapper>();
			_car = GetComponent<TrafficCarBehaviour>();
		}

		/// <summary>
		/// Registers as the pool lets the car out (IntervalFrameRecorder's OnDestroy lets it go); a round's first frame
		/// starts its log again.
		/// </summary>
		private void OnEnable()
		{
			if (GameStateRecorder.Instance != null && GameStateRecorder.Instance.RecordingEnabled)
			{
				GameStateRecorder.Instance.RegisterRecorder(this);
			}
		}

		public override void InitObject(float bufferLengthSeconds)
		{
			if (_state == null || BufferLengthSeconds != bufferLengthSeconds)
			{
				base.InitObject(bufferLengthSeconds);
				_state = new NewTrafficCarState(UnityEngine.Mathf.CeilToInt(BufferLengthSeconds / recordInterval), 0);
				_state.startRoute = new ValueChangeTracker<TrafficRoute>();
				_state.currentGroup = new ValueChangeTracker<TrafficLineGroup>();
				_state.currentPathGroupChanges = new ValueChangeTracker<int>();
				_state.currentRoute = new ValueChangeTracker<List<TrafficPointData>>();
				_state.nextCrossroadDirectionChanges = new ValueChangeTracker<int>();
				_state.currentCrossing = new ValueChangeTracker<TrafficCrossing>();
				_state.onCrossroadChanges = new ValueChangeTracker<bool>();
				_state.waitingOnCrossRoadChanges = new ValueChangeTracker<bool>();
				_state.turnDirection = new ValueChangeTracker<ParkingGame.Traffic_v2.Direction>();
			}
		}

		/// <summary>
		/// Logs what changed since the last frame; a round's first frame (time 0) starts the log again.
		/// </summary>
		public override void RecordFrame(float time)
		{
			if (time <= 0f)
			{
				Trim(-1f);
			}
			Log(_state.startRoute, time, _route.route);
			Log(_state.currentGroup, time, _route.currentGroup);
			Log(_state.currentPathGroupChanges, time, _route.currentGroupOnPath);
			Log(_state.nextCrossroadDirectionChanges, time, _route.nextCrossroadDirection);
			Log(_state.currentCrossing, time, _route.lastCrossing);
			Log(_state.onCrossroadChanges, time, _car.OnCrossroad);
			Log(_state.waitingOnCrossRoadChanges, time, _car.WaitingOnCrossroad);
			Log(_state.turnDirection, time, _car.CarTurnDirection);
			List<TrafficPointData> ahead = Last(_state.currentRoute);
			TrafficPointData point = _route.GetCurrentPoint();
			if (ahead == null || (ahead.Count == 0 ? null : ahead[0]) != point)
			{
				List<TrafficPointData> points = _route.currentGroup == null ? new List<TrafficPointData>() : _route.currentGroup.points;
				_state.currentRoute.AddChange(time, points.GetRange(_route.currentPoint, points.Count - _route.currentPoint));
			}
		}

		public override void StartRewind(float time)
		{
			RecordFrame(time);
		}

		/// <summary>
		/// Puts the car back on its route as it was at time, on or off its crossing.
		/// </summary>
		public override void SetFrame(float time)
		{
			if (_state.currentRoute.valueChanges.Count == 0)
			{
				return;
			}
			if (_route.lastCrossing != null)
			{
				_route.lastCrossing.cars.Remove(_car);
			}
			_route.route = _state.startRoute.GetValue(time);
			_route.currentGroup = _state.currentGroup.GetValue(time);
			_route.currentGroupObject = _route.currentGroup == null ? null : _route.currentGroup.gameObject;
			_route.currentGroupOnPath = _state.currentPathGroupChanges.GetValue(time);
			_route.currentPoint = _route.currentGroup == null ? 0 : _route.currentGroup.points.Count - _state.currentRoute.GetValue(time).Count;
			_route.nextCrossroadDirection = _state.nextCrossroadDirectionChanges.GetValue(time);
			_route.lastCrossing = _state.currentCrossing.GetValue(time);
			_car.OnCrossroad = _state.onCrossroadChanges.GetValue(time);
			_car.WaitingOnCrossroad = _state.waitingOnCrossRoadChanges.GetValue(time);
			_car.CarTurnDirection = _state.turnDirection.GetValue(time);
			if (_car.OnCrossroad && _route.lastCrossing != null)
			{
				_route.lastCrossing.cars.Add(_car);
			}
		}

		/// <summary>
		/// Drops the changes after time, so recording goes on from there.
		/// </summary>
		public override void StopRewind(float time)
		{
			Trim(time);
		}

		private void Trim(float time)
		{
			_state.startRoute.RemoveToTime(time);
			_state.currentGroup.RemoveToTime(time);
			_state.currentPathGroupChanges.RemoveToTime(time);
			_state.currentRoute.RemoveToTime(time);
			_state.nextCrossroadDirectionChanges.RemoveToTime(time);
			_state.currentCrossing.RemoveToTime(time);
			_state.onCrossroadChanges.RemoveToTime(time);
			_state.waitingOnCrossRoadChanges.RemoveToTime(time);
			_state.turnDirection.RemoveToTime(time);
		}

		private static T Last<T>(ValueChangeTracker<T> tracker)
		{
			return tracker.valueChanges.Count == 0 ? default(T) : tracker.valueChanges[tracker.valueChanges.Count - 1].toValue;
		}

		private static void Log<T>(ValueChangeTracker<T> tracker, float time, T value)
		{
			if (tracker.valueChanges.Count == 0 || !EqualityComparer<T>.Default.Equals(Last(tracker), value))
			{
				tracker.AddChange(time, value);
			}
		}

		protected override void SetObjectState(NewTrafficCarStateRecord record, NewTrafficCarStateRecord recordNext, float interpolationProgress)
		{
		}

		protected override void SetRecordValue(float time, ref NewTrafficCarStateRecord record)
		{
		}
	}
}
