using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
	/// <summary>
	/// Walks a traffic car along the points of its lane groups: a Predefined route follows the
	/// route's groups in order, any other route picks one of the enabled lanes the current lane
	/// leads into.
	/// </summary>
	public class RouteWrapper : RouteWrapperBase
	{
		public TrafficRoute route;

		public TrafficLineGroup currentGroup;

		public int currentPoint;

		/// <summary>
		/// A car on a Triggered route waits until its TrafficGroupTrigger fires.
		/// </summary>
		public bool waitingForTrigger;

		public override void InitRoute(TrafficPointData pointData, TrafficLineGroup currentGroup = null)
		{
			this.currentGroup = currentGroup != null ? currentGroup : route.groups[0];
			currentGroupOnPath = route != null ? Mathf.Max(0, route.groups.IndexOf(this.currentGroup)) : 0;
			currentGroupObject = this.currentGroup.gameObject;
			currentPoint = Mathf.Max(0, this.currentGroup.points.IndexOf(pointData));
			waitingForTrigger = route != null && route.Triggered;
			nextCrossroadDirection = -1;
			transform.position = GetCurrentPoint().cachedGlobalPosition;
			if (currentPoint + 1 < this.currentGroup.points.Count)
			{
				transform.rotation = Quaternion.LookRotation(this.currentGroup.points[currentPoint + 1].cachedGlobalPosition - transform.position);
			}
		}

		public override List<GroupConnection> GetNextGroups()
		{
			List<GroupConnection> result = new List<GroupConnection>();
			if (route != null && route.RouteType == RouteType.Predefined)
			{
				if (currentGroupOnPath + 1 < route.groups.Count)
				{
					TrafficLineGroup next = route.groups[currentGroupOnPath + 1];
					GroupConnection connection = currentGroup.nextGroups.Find(c => c.group == next);
					result.Add(connection ?? new GroupConnection(next, Direction.Straight));
				}
			}
			else
			{
				result.AddRange(currentGroup.nextGroups);
			}
			result.RemoveAll(c => c.group == null || c.group.Disabled);
			return result;
		}

		public override bool HasNextGroup() => GetNextGroups().Count > 0;

		public override bool HasGreenLight() => !waitingForTrigger;

		public override int GetNextCrossroadDirection(List<GroupConnection> list) => Random.Range(0, list.Count);

		public override TrafficPointData GetCurrentPoint() => currentGroup == null ? null : currentGroup.points[currentPoint];

		/// <summary>
		/// Moves on to the next point, going over into the next lane at the end of this one, and
		/// returns it.
		/// </summary>
		public override TrafficPointData GetNextPoint()
		{
			if (currentPoint + 1 < currentGroup.points.Count)
			{
				currentPoint++;
				return GetCurrentPoint();
			}
			List<GroupConnection> next = GetNextGroups();
			if (nextCrossroadDirection < 0 || nextCrossroadDirection >= next.Count)
			{
				nextCrossroadDirection = GetNextCrossroadDirection(next);
			}
			GroupConnection connection = next[nextCrossroadDirection];
			nextCrossroadDirection = -1;
			car.CarTurnDirection = connection.direction;
			currentGroup = connection.group;
			currentGroupObject = currentGroup.gameObject;
			currentGroupOnPath++;
			currentPoint = 0;
			return GetCurrentPoint();
		}

		public override bool HasNextPoint() => currentPoint + 1 < currentGroup.points.Count || HasNextGroup();

		public override void NoticeRoadEnd()
		{
			switch (route != null ? route.RoadEndAction : RoadEndAction.Despawn)
			{
				case RoadEndAction.Despawn:
					OnDisableVehicle();
					break;
				case RoadEndAction.Loop:
					InitRoute(route.groups[0].points[0], route.groups[0]);
					break;
			}
		}

		public override void OnDisableVehicle()
		{
			RemoveFromCrossroad(lastCrossing);
			gameObject.SetActive(false);
		}

		public override void SetTriggeredStartEvent()
		{
			waitingForTrigger = false;
		}

		/// <summary>
		/// The turn to leave a crossing by nextSide when entering it from its Bottom side.
		/// </summary>
		public override Direction GetCrossroadDirection(CrossroadSide nextSide)
		{
			switch (nextSide)
			{
				case CrossroadSide.Left: return Direction.Left;
				case CrossroadSide.Right: return Direction.Right;
				case CrossroadSide.Top: return Direction.Straight;
				default: return Direction.None;
			}
		}
	}
}
