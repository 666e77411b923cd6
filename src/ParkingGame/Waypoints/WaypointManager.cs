using System;
using System.Collections.Generic;
using UnityEngine;
using ParkingGame.Gameplay;

namespace ParkingGame.Waypoints
{
	/// <summary>
	/// Scene singleton that keeps the registered waypoint groups and the visit order: in each group only
	/// the next waypoint counts (OrderedRequireAll), or any later one, skipping those before it
	/// (OrderedAllowSkipping). Groups are done one after another in the order they registered.
	/// </summary>
	public class WaypointManager : MonoBehaviour
	{
		private static WaypointManager instance;

		private List<WaypointGroup> groups = new List<WaypointGroup>();
		/// <summary>
		/// Index of the next waypoint to visit in each group.
		/// </summary>
		private Dictionary<WaypointGroup, int> nextIndex = new Dictionary<WaypointGroup, int>();

		/// <summary>
		/// Raised on every vehicle entry into a waypoint of a group: true when it counted as visited,
		/// false when it was out of order.
		/// </summary>
		public event Action<Waypoint, bool> WaypointVisited;

		public static WaypointManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType(typeof(WaypointManager)) as WaypointManager;
				}
				return instance;
			}
		}

		/// <summary>
		/// The waypoint to visit next, or null when all are visited.
		/// </summary>
		public Waypoint ActiveWaypoint
		{
			get
			{
				foreach (WaypointGroup group in groups)
				{
					if (nextIndex[group] < group.Points.Count)
					{
						return group.Points[nextIndex[group]];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// True when every registered group has been gone through (also when there are none).
		/// </summary>
		public bool VisitedAll
		{
			get { return ActiveWaypoint == null; }
		}

		private void Start()
		{
			GameManager.Instance.GameRestart += HandleGameRestart;
		}

		private void OnDestroy()
		{
			if (GameManager.Instance != null)
			{
				GameManager.Instance.GameRestart -= HandleGameRestart;
			}
			if (instance == this)
			{
				instance = null;
			}
		}

		/// <summary>
		/// Adds a group; a group without points gathers the waypoints of its ID, ordered by index.
		/// </summary>
		public void RegisterGroup(WaypointGroup group)
		{
			if (groups.Contains(group))
			{
				return;
			}
			if (group.Points == null || group.Points.Count == 0)
			{
				List<Waypoint> points = new List<Waypoint>();
				foreach (Waypoint waypoint in FindObjectsOfType<Waypoint>())
				{
					if (waypoint.groupID == group.ID)
					{
						points.Add(waypoint);
					}
				}
				points.Sort((a, b) => a.index.CompareTo(b.index));
				group.Points = points;
			}
			groups.Add(group);
			nextIndex[group] = 0;
			UpdateVisibility(group);
		}

		public void RemoveGroup(WaypointGroup group)
		{
			groups.Remove(group);
			nextIndex.Remove(group);
		}

		/// <summary>
		/// Called by a waypoint when the vehicle drives into it.
		/// </summary>
		public void HandleWaypointEntered(Waypoint waypoint)
		{
			foreach (WaypointGroup group in groups)
			{
				int position = group.Points.IndexOf(waypoint);
				if (position < 0)
				{
					continue;
				}
				if (waypoint.Visited)
				{
					return;
				}
				int next = nextIndex[group];
				bool counts = position == next || (position > next && group.visitMode == WaypointGroup.VisitMode.OrderedAllowSkipping);
				// A later group waits until the groups before it are done.
				counts = counts && ActiveWaypoint != null && group.Points.Contains(ActiveWaypoint);
				if (counts)
				{
					nextIndex[group] = position + 1;
					waypoint.VisitWaypoint();
					UpdateVisibility(group);
				}
				if (WaypointVisited != null)
				{
					WaypointVisited(waypoint, counts);
				}
				return;
			}
		}

		/// <summary>
		/// The next waypoint is fully visible; the showWaypointsAhead after it fade out step by step.
		/// </summary>
		private void UpdateVisibility(WaypointGroup group)
		{
			int next = nextIndex[group];
			for (int i = 0; i < group.Points.Count; i++)
			{
				int ahead = i - next;
				float visibility = 0f;
				if (ahead >= 0 && ahead <= group.showWaypointsAhead && !group.Points[i].Visited)
				{
					visibility = 1f - (float)ahead / (group.showWaypointsAhead + 1);
				}
				group.Points[i].SetActive(visibility);
			}
		}

		private void HandleGameRestart()
		{
			foreach (WaypointGroup group in groups)
			{
				nextIndex[group] = 0;
				foreach (Waypoint waypoint in group.Points)
				{
					waypoint.ResetWaypoint();
				}
				UpdateVisibility(group);
			}
		}
	}
}
