using System;
using System.Collections.Generic;
using System.Linq;
using ParkingGame.Gameplay;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
	/// <summary>
	/// Finds the driving path from the player to a chosen target over the traffic lanes by A*
	/// (lanes are the nodes, PriorityQueue keeps the open set) and refreshes it as the player moves.
	/// </summary>
	public class TrafficGPS : MonoBehaviour
	{
		public static TrafficGPS Instance { get; private set; }

		public Camera minimapCamera;

		public GPSMiniMap Minimap { get; set; }

		/// <summary>
		/// World positions of the path's points, from the player to the target; empty when there
		/// is no target or no path.
		/// </summary>
		public List<Vector3> pathPointsPositions = new List<Vector3>();

		public Action onPatchChanged;

		/// <summary>
		/// Seconds between path refreshes while a target is set.
		/// </summary>
		public float updateInterval = 1f;

		public float PathLength { get; private set; }

		private List<TrafficLineGroup> groups;
		private TrafficQuadTree quadTree;
		private TrafficPointData targetPoint;
		private float nextUpdateTime;

		private void Awake()
		{
			Instance = this;
		}

		private void OnDestroy()
		{
			if (Instance == this)
			{
				Instance = null;
			}
		}

		private void Update()
		{
			if (targetPoint != null && Time.time >= nextUpdateTime)
			{
				UpdatePath();
			}
		}

		/// <summary>
		/// Gives a traffic car an icon on the minimap, when there is one.
		/// </summary>
		public GameObject RegisterTrafficCar(Transform car)
		{
			return Minimap != null ? Minimap.RegisterTrafficCar(car) : null;
		}

		/// <summary>
		/// The traffic point nearest to position; with onlyEnabled, points of disabled lanes are
		/// passed over. Null when there is none.
		/// </summary>
		public TrafficPointData FindClosestTrafficPoints(Vector3 position, bool onlyEnabled)
		{
			BuildNet();
			List<TrafficPointData> candidates = new List<TrafficPointData>();
			quadTree.QueryForNearestPoints(position, ref candidates);
			if (onlyEnabled)
			{
				candidates.RemoveAll(p => groups[p.groupId].Disabled);
			}
			if (candidates.Count == 0)
			{
				candidates = quadTree.GetAllPoints();
				if (onlyEnabled)
				{
					candidates.RemoveAll(p => groups[p.groupId].Disabled);
				}
			}
			TrafficPointData closest = null;
			float closestDistance = float.MaxValue;
			foreach (TrafficPointData point in candidates)
			{
				float distance = Vector3.Distance(point.cachedGlobalPosition, position);
				if (distance < closestDistance)
				{
					closestDistance = distance;
					closest = point;
				}
			}
			return closest;
		}

		/// <summary>
		/// Sets the target and finds the path to it: the path runs to the traffic point, the one
		/// nearest the position chosen on the map.
		/// </summary>
		public void SetTargetPoint(TrafficPointData point, Vector3 position)
		{
			targetPoint = point;
			UpdatePath();
		}

		private Vector3 PlayerPosition
		{
			get
			{
				if (GameManager.Instance != null && GameManager.Instance.Vehicle != null)
				{
					return GameManager.Instance.Vehicle.transform.position;
				}
				return transform.position;
			}
		}

		private void UpdatePath()
		{
			nextUpdateTime = Time.time + updateInterval;
			pathPointsPositions.Clear();
			PathLength = 0f;
			TrafficPointData start = targetPoint == null ? null : FindClosestTrafficPoints(PlayerPosition, true);
			List<TrafficPointData> path = start == null ? null : FindPath(start, targetPoint);
			if (path != null)
			{
				for (int i = 0; i < path.Count; i++)
				{
					pathPointsPositions.Add(path[i].cachedGlobalPosition);
					if (i > 0)
					{
						PathLength += Vector3.Distance(pathPointsPositions[i - 1], pathPointsPositions[i]);
					}
				}
			}
			if (onPatchChanged != null)
			{
				onPatchChanged();
			}
		}

		/// <summary>
		/// Collects the traffic lanes, numbers their points and puts them in a quad tree, once.
		/// </summary>
		private void BuildNet()
		{
			if (quadTree != null)
			{
				return;
			}
			groups = FindObjectsOfType<TrafficLineGroup>().Where(g => g.pointType == PointType.Traffic).ToList();
			Bounds bounds = new Bounds(transform.position, Vector3.one);
			foreach (TrafficLineGroup group in groups)
			{
				group.CachePoints();
				foreach (TrafficPointData point in group.points)
				{
					point.groupId = groups.IndexOf(group);
					bounds.Encapsulate(point.cachedGlobalPosition);
				}
			}
			bounds.Expand(1f);
			quadTree = new TrafficQuadTree(bounds);
			foreach (TrafficLineGroup group in groups)
			{
				foreach (TrafficPointData point in group.points)
				{
					quadTree.Insert(point);
				}
			}
		}

		/// <summary>
		/// A* over the lanes: a lane's cost is the driven length to its last point, its AStarCost
		/// that plus the straight distance from there to the target. Null when the target's lane
		/// is disabled or cannot be reached.
		/// </summary>
		private List<TrafficPointData> FindPath(TrafficPointData from, TrafficPointData to)
		{
			TrafficLineGroup startGroup = groups[from.groupId];
			TrafficLineGroup goal = groups[to.groupId];
			if (goal.Disabled)
			{
				return null;
			}
			if (startGroup == goal && from.pointId <= to.pointId)
			{
				return goal.points.GetRange(from.pointId, to.pointId - from.pointId + 1);
			}

			Dictionary<TrafficLineGroup, float> costSoFar = new Dictionary<TrafficLineGroup, float>();
			Dictionary<TrafficLineGroup, TrafficLineGroup> cameFrom = new Dictionary<TrafficLineGroup, TrafficLineGroup>();
			HashSet<TrafficLineGroup> closed = new HashSet<TrafficLineGroup>();
			PriorityQueue open = new PriorityQueue();
			costSoFar[startGroup] = startGroup.Length(from.pointId, startGroup.points.Count - 1);
			startGroup.AStarCost = costSoFar[startGroup] + Vector3.Distance(Last(startGroup), to.cachedGlobalPosition);
			open.Insert(startGroup);

			float bestCost = float.MaxValue;
			TrafficLineGroup bestBeforeGoal = null;
			while (open.heap.Count > 0 && open.heap[0].AStarCost < bestCost)
			{
				TrafficLineGroup group = open.RemoveRoot();
				if (!closed.Add(group))
				{
					continue;
				}
				foreach (GroupConnection connection in group.nextGroups)
				{
					TrafficLineGroup next = connection.group;
					if (next == null || next.Disabled || next.points.Count == 0 || !groups.Contains(next))
					{
						continue;
					}
					float cost = costSoFar[group] + Vector3.Distance(Last(group), next.points[0].cachedGlobalPosition);
					if (next == goal)
					{
						float goalCost = cost + goal.Length(0, to.pointId);
						if (goalCost < bestCost)
						{
							bestCost = goalCost;
							bestBeforeGoal = group;
						}
						continue;
					}
					cost += next.Length(0, next.points.Count - 1);
					if (closed.Contains(next) || (costSoFar.TryGetValue(next, out float known) && known <= cost))
					{
						continue;
					}
					costSoFar[next] = cost;
					cameFrom[next] = group;
					next.AStarCost = cost + Vector3.Distance(Last(next), to.cachedGlobalPosition);
					if (open.heap.Contains(next))
					{
						open.BuildHeap();
					}
					else
					{
						open.Insert(next);
					}
				}
			}
			if (bestBeforeGoal == null)
			{
				return null;
			}

			List<TrafficLineGroup> chain = new List<TrafficLineGroup>();
			for (TrafficLineGroup g = bestBeforeGoal; g != startGroup; g = cameFrom[g])
			{
				chain.Insert(0, g);
			}
			List<TrafficPointData> path = startGroup.points.GetRange(from.pointId, startGroup.points.Count - from.pointId);
			foreach (TrafficLineGroup g in chain)
			{
				path.AddRange(g.points);
			}
			path.AddRange(goal.points.GetRange(0, to.pointId + 1));
			return path;
		}

		private static Vector3 Last(TrafficLineGroup group)
		{
			return group.points[group.points.Count - 1].cachedGlobalPosition;
		}
	}
}
