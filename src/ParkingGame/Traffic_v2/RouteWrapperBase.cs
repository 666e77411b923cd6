/*
 * Abstract route component for a traffic car: subclasses supply point-by-point navigation, route
 * setup and crossroad turn choices. The base class caches the required car component in Awake and
 * tracks the crossing the car last entered. Its defaults report no next groups, no next group and
 * no green light.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    [RequireComponent(typeof(TrafficCarBehaviour))]
    public abstract class RouteWrapperBase : MonoBehaviour
    {
        protected TrafficCarBehaviour car;

        public GameObject currentGroupObject;

        public TrafficCrossing lastCrossing;

        /// <summary>
        /// -1 means no turn direction has been chosen; RemoveFromCrossroad resets it to -1.
        /// </summary>
        public int nextCrossroadDirection = -1;

        [HideInInspector] public int currentGroupOnPath; 

        protected virtual void Awake()
        {
            car = GetComponent<TrafficCarBehaviour>();
        }

        public virtual List<GroupConnection> GetNextGroups() => null;
        public virtual bool HasNextGroup() => false;

        public virtual bool HasGreenLight() => false;

        public virtual int GetNextCrossroadDirection(List<GroupConnection> list) => 0;

        public abstract TrafficPointData GetCurrentPoint();

        public abstract TrafficPointData GetNextPoint();

        public abstract void InitRoute(TrafficPointData pointData, TrafficLineGroup currentGroup = null);

        public abstract bool HasNextPoint();

        public abstract void NoticeRoadEnd();

        public abstract void OnDisableVehicle();

        public abstract void SetTriggeredStartEvent();

        public void RemoveFromCrossroad(TrafficCrossing crossing)
        {
            // Ignores the call unless this exact crossing is recorded and the car still reports
            // being on a crossroad, so repeated or stale calls do nothing.
            if (lastCrossing == null || lastCrossing != crossing || !car.OnCrossroad) return;
            nextCrossroadDirection = -1;
            car.CarTurnDirection = Direction.None;
            // Runs before lastCrossing is cleared, since the crossing is reached through that
            // field.
            lastCrossing.RemoveCarFromCrossRoad(car);
            lastCrossing = null;
        }

        public abstract Direction GetCrossroadDirection(CrossroadSide nextSide);
    }
}
