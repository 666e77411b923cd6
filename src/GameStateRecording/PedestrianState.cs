/*
 * Records one pedestrian's state: a preallocated array of per-frame records plus trackers for
 * flags, movement, animation and traffic-point data that change only occasionally. Clear rolls
 * each listed tracker back to before time 0 and sets every record's FrameTime to -1.
 */
using UnityEngine;
using ParkingGame.Traffic_v2;

namespace GameStateRecording{
	[System.Serializable]
	public class PedestrianState:IObjectState{

		public PedestrianStateRecord[] records;

		public ValueChangeTracker<bool> crashed;
		public ValueChangeTracker<bool> initialized;
		public ValueChangeTracker<bool> isActive;

		public ValueChangeTracker<float> velocity;
		public ValueChangeTracker<float> invisibleStartTime;
		public ValueChangeTracker<float> animationTime;

		public ValueChangeTracker<int> nextGroup;
		public ValueChangeTracker<int> animatorState;

		public ValueChangeTracker<TrafficLineGroup> currentGroup;
		public ValueChangeTracker<TrafficPointData> currentPoint;
		public ValueChangeTracker<TrafficPointData> nextPoint;

		public PedestrianState(int recordsBufferSize){
			records = new PedestrianStateRecord[recordsBufferSize];
			for (int i = 0; i < recordsBufferSize; i++){
				records [i] = new PedestrianStateRecord ();
			}
		}

		public void Clear(){
			crashed.RemoveToTime (-1f);
			initialized.RemoveToTime (-1f);
			isActive.RemoveToTime (-1f);
			velocity.RemoveToTime (-1f);
			invisibleStartTime.RemoveToTime (-1f);
			animationTime.RemoveToTime (-1f);
			nextGroup.RemoveToTime (-1f);
			animatorState.RemoveToTime (-1f);
			currentGroup.RemoveToTime (-1f);
			currentPoint.RemoveToTime (-1f);
			nextPoint.RemoveToTime (-1f);

			// Records are only re-stamped, not reallocated, so the buffer size fixed in the
			// constructor is kept.
			for (int i = 0; i<records.Length; i++){
				records [i].FrameTime = -1f;
			}
		}
	}
}
