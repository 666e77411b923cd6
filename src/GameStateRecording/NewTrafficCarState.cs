/*
 * Records one traffic car's state: a fixed-size array of per-frame records sized to the car's
 * wheel count, plus trackers that log only the moments a discrete value changes, such as crashes,
 * crossroads, routes or turn direction. The constructor allocates every record, but the trackers
 * are not created in this class, so Clear needs them assigned. Clear rolls the listed trackers
 * back and stamps each record's FrameTime with -1, keeping the same buffers for reuse.
 */
using UnityEngine;
using ParkingGame.Traffic_v2;

namespace GameStateRecording{
	[System.Serializable]
	public class NewTrafficCarState:IObjectState{
		
		public NewTrafficCarStateRecord[] records;
		public ValueChangeTracker<bool> crashedChanges;
		public ValueChangeTracker<bool> triggeredChanges;
		public ValueChangeTracker<bool> waitingOnCrossRoadChanges;
		public ValueChangeTracker<bool> onCrossroadChanges;
		public ValueChangeTracker<bool> carActive;
		public ValueChangeTracker<bool> initialized;

		public ValueChangeTracker<bool> breaking;

		public ValueChangeTracker<bool> sign;
		public ValueChangeTracker<bool> checkForSign;
		public ValueChangeTracker<float> signTime;

		public ValueChangeTracker<System.Collections.Generic.List<TrafficPointData>> currentRoute;
		public ValueChangeTracker<int> currentPathGroupChanges;
		public ValueChangeTracker<int> currentCrossRoadDecisionIndexChanges;
		public ValueChangeTracker<int> nextCrossroadDirectionChanges;

		public ValueChangeTracker<TrafficCrossing> currentTrafficCrossing;

		public ValueChangeTracker<TrafficRoute> startRoute;
		public ValueChangeTracker<SpawnPoint> startSpawnPoint;

		public ValueChangeTracker<TrafficLineGroup> currentGroup;
		public ValueChangeTracker<ParkingGame.Traffic_v2.Direction> turnDirection;
		public ValueChangeTracker<TrafficCrossing> currentCrossing;

		/// <summary>
		/// Every slot gets its own record instance up front, so a buffer size of 0 yields an empty
		/// array and Clear's record loop does nothing.
		/// </summary>
		public NewTrafficCarState(int recordsBufferSize, int carWheelsCount){
			records = new NewTrafficCarStateRecord[recordsBufferSize];
			for (int i = 0; i < recordsBufferSize; i++){
				records [i] = new NewTrafficCarStateRecord (carWheelsCount);
			}
		}

		public void Clear(){
			// RemoveToTime(-1f) drops every change recorded after time -1, including a start value
			// added at time 0.
			crashedChanges.RemoveToTime(-1f);
			triggeredChanges.RemoveToTime (-1f);
			waitingOnCrossRoadChanges.RemoveToTime (-1f);
			onCrossroadChanges.RemoveToTime (-1f);
			carActive.RemoveToTime(-1f);
			initialized.RemoveToTime (-1f);
			breaking.RemoveToTime (-1f);
			turnDirection.RemoveToTime (-1f);
			currentCrossing.RemoveToTime (-1f);
			startRoute.RemoveToTime (-1f);
			startSpawnPoint.RemoveToTime (-1f);
			currentGroup.RemoveToTime (-1f);
			nextCrossroadDirectionChanges.RemoveToTime (-1f);
			currentRoute.RemoveToTime (-1f);
			currentPathGroupChanges.RemoveToTime (-1f);
			currentCrossRoadDecisionIndexChanges.RemoveToTime (-1f);
			currentTrafficCrossing.RemoveToTime (-1f);

			for (int i = 0; i<records.Length; i++){
				records [i].FrameTime = -1f;
			}
		}
	}
}
