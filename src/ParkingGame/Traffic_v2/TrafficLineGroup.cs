using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
	/// <summary>
	/// One lane of the road net: an ordered run of points (positions local to this transform) with
	/// the lanes it leads into and the lanes beside it. Routes and saved data refer to it by GUID.
	/// </summary>
	public class TrafficLineGroup : MonoBehaviour
	{
		public string GUID = System.Guid.NewGuid().ToString();

		/// <summary>
		/// Pavement groups are walked by pedestrians; traffic groups are driven and searched by the GPS.
		/// </summary>
		public PointType pointType = PointType.Traffic;

		public List<TrafficPointData> points = new List<TrafficPointData>();

		/// <summary>
		/// Lanes this one leads into at its last point, with the turn taken to reach each.
		/// </summary>
		public List<GroupConnection> nextGroups = new List<GroupConnection>();

		/// <summary>
		/// Lanes running beside this one (same road, other lane).
		/// </summary>
		public List<TrafficLineGroup> SideLines = new List<TrafficLineGroup>();

		/// <summary>
		/// Set from the route container's disabledGroups; a disabled lane is neither driven into nor
		/// searched.
		/// </summary>
		public bool Disabled;

		/// <summary>
		/// A* score (cost so far plus estimate to the target) while TrafficGPS searches; PriorityQueue
		/// orders on it.
		/// </summary>
		[HideInInspector]
		public float AStarCost;

		private void Awake()
		{
			CachePoints();
		}

		/// <summary>
		/// Fills each point's world position, rotation and index from this transform.
		/// </summary>
		public void CachePoints()
		{
			for (int i = 0; i < points.Count; i++)
			{
				points[i].cachedGlobalPosition = transform.position + points[i].position;
				points[i].cachedGlobalRotation = points[i].rotation;
				points[i].pointId = i;
			}
		}

		/// <summary>
		/// Driving length from point index 'from' to point index 'to' (to > from).
		/// </summary>
		public float Length(int from, int to)
		{
			float length = 0f;
			for (int i = from; i < to; i++)
			{
				length += Vector3.Distance(points[i].cachedGlobalPosition, points[i + 1].cachedGlobalPosition);
			}
			return length;
		}
	}
}
