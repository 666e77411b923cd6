using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
	/// <summary>
	/// A pedestrian walking the points of a pavement lane, going on into a lane it leads to at the
	/// end or turning back when there is none. Sits on the first child of the pooled pedestrian.
	/// </summary>
	public class PedestrianBehaviour : MonoBehaviour
	{
		public float walkSpeed = 1.4f;

		public bool Initialized { get; set; }

		public bool Crashed { get; set; }

		public float Velocity { get; set; }

		/// <summary>
		/// Time the pedestrian was knocked down; PedestrianManager hides it a while later.
		/// </summary>
		public float InvisibleStartTime { get; set; }

		/// <summary>
		/// Index in CurrentGroup.nextGroups of the lane taken at its end; -1 turns back.
		/// </summary>
		public int NextGroup { get; set; } = -1;

		public TrafficLineGroup CurrentGroup { get; set; }

		public TrafficPointData CurrentPoint { get; set; }

		public TrafficPointData NextPoint { get; set; }

		public Animator Controller { get; private set; }

		public Transform PedestrianTransform => transform;

		public Vector3 PedestrianPosition => transform.position;

		private bool rewinding;

		private void Awake()
		{
			Controller = GetComponent<Animator>();
		}

		/// <summary>
		/// Puts the pedestrian on a point of a lane, walking toward the lane's end.
		/// </summary>
		public void Init(TrafficLineGroup group, int pointIndex)
		{
			CurrentGroup = group;
			CurrentPoint = group.points[pointIndex];
			NextPoint = group.points[pointIndex + 1 < group.points.Count ? pointIndex + 1 : pointIndex - 1];
			transform.position = CurrentPoint.cachedGlobalPosition;
			Crashed = false;
			Initialized = true;
			ChooseNextGroup();
		}

		public void OnStartTimeRewind()
		{
			rewinding = true;
		}

		public void InitAfterTimeRewind()
		{
			rewinding = false;
		}

		private void Update()
		{
			if (!Initialized || Crashed || rewinding || NextPoint == null)
			{
				Velocity = 0f;
			}
			else
			{
				Velocity = walkSpeed;
				Vector3 toNext = NextPoint.cachedGlobalPosition - transform.position;
				float step = Velocity * Time.deltaTime;
				if (step < toNext.magnitude)
				{
					transform.position += toNext.normalized * step;
					transform.rotation = Quaternion.LookRotation(toNext);
				}
				else
				{
					transform.position = NextPoint.cachedGlobalPosition;
					NextStep();
				}
			}
			if (Controller != null)
			{
				Controller.SetBool("Move", Velocity > 0.8f);
			}
		}

		private void NextStep()
		{
			List<TrafficPointData> points = CurrentGroup.points;
			int index = points.IndexOf(NextPoint);
			int direction = index - points.IndexOf(CurrentPoint);
			if (index + direction >= 0 && index + direction < points.Count)
			{
				CurrentPoint = NextPoint;
				NextPoint = points[index + direction];
			}
			else if (direction > 0 && NextGroup >= 0)
			{
				CurrentGroup = CurrentGroup.nextGroups[NextGroup].group;
				CurrentPoint = NextPoint;
				NextPoint = CurrentGroup.points[0];
				ChooseNextGroup();
			}
			else
			{
				NextPoint = CurrentPoint;
				CurrentPoint = points[index];
			}
		}

		private void ChooseNextGroup()
		{
			List<GroupConnection> next = CurrentGroup.nextGroups;
			NextGroup = -1;
			if (next.Count > 0)
			{
				int choice = Random.Range(0, next.Count);
				if (next[choice].group != null && !next[choice].group.Disabled && next[choice].group.points.Count > 0)
				{
					NextGroup = choice;
				}
			}
		}

		private void OnCollisionEnter(Collision collision)
		{
			if (!Crashed && collision.relativeVelocity.magnitude > walkSpeed * 2f)
			{
				Crashed = true;
				InvisibleStartTime = Time.time;
			}
		}
	}
}
