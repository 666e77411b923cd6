using UnityEngine;

namespace ParkingGame.Traffic_v2
{
	/// <summary>
	/// Drives a traffic car each frame toward the current point of its route, giving way at a
	/// crossing that another car is on.
	/// </summary>
	public class TrafficCarBehaviour : MonoBehaviour
	{
		public float maxSpeed = 10f;

		/// <summary>
		/// A car closer than this to a point of a busy crossing stops and waits.
		/// </summary>
		public float crossingStopDistance = 6f;

		public bool OnCrossroad { get; set; }

		public bool WaitingOnCrossroad { get; set; }

		public Direction CarTurnDirection { get; set; } = Direction.None;

		public float Velocity { get; private set; }

		private RouteWrapperBase route;

		private void Awake()
		{
			route = GetComponent<RouteWrapperBase>();
		}

		private void Update()
		{
			TrafficPointData target = route.GetCurrentPoint();
			if (target == null)
			{
				return;
			}

			if (OnCrossroad && route.lastCrossing != null && target.crossing != route.lastCrossing)
			{
				route.RemoveFromCrossroad(route.lastCrossing);
			}

			Vector3 toTarget = target.cachedGlobalPosition - transform.position;
			float distance = toTarget.magnitude;

			WaitingOnCrossroad = false;
			if (target.crossing != null && !OnCrossroad && distance <= crossingStopDistance)
			{
				if (target.crossing.TryEnter(this))
				{
					route.lastCrossing = target.crossing;
				}
				else
				{
					WaitingOnCrossroad = true;
				}
			}

			Velocity = route.HasGreenLight() && !WaitingOnCrossroad ? maxSpeed : 0f;
			float step = Velocity * Time.deltaTime;
			if (step <= 0f)
			{
				return;
			}
			if (step < distance)
			{
				transform.position += toTarget / distance * step;
				transform.rotation = Quaternion.LookRotation(toTarget);
				return;
			}

			transform.position = target.cachedGlobalPosition;
			if (route.HasNextPoint())
			{
				route.GetNextPoint();
			}
			else
			{
				Velocity = 0f;
				route.NoticeRoadEnd();
			}
		}
	}
}
