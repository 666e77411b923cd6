using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
	/// <summary>
	/// A junction of lanes. Points of the traffic groups within radius get this crossing; only one
	/// car at a time may be on it, so the others give way until it leaves.
	/// </summary>
	public class TrafficCrossing : MonoBehaviour
	{
		public float radius = 8f;

		public List<TrafficCarBehaviour> cars = new List<TrafficCarBehaviour>();

		private void Start()
		{
			foreach (TrafficLineGroup group in FindObjectsOfType<TrafficLineGroup>())
			{
				if (group.pointType != PointType.Traffic) continue;
				foreach (TrafficPointData point in group.points)
				{
					if (Vector3.Distance(point.cachedGlobalPosition, transform.position) <= radius)
					{
						point.crossing = this;
					}
				}
			}
		}

		/// <summary>
		/// Lets the car on when the crossing is free (or it is already on); otherwise it must wait.
		/// </summary>
		public bool TryEnter(TrafficCarBehaviour car)
		{
			cars.RemoveAll(c => c == null || !c.gameObject.activeInHierarchy);
			if (cars.Count > 0 && !cars.Contains(car)) return false;
			if (!cars.Contains(car)) cars.Add(car);
			car.OnCrossroad = true;
			return true;
		}

		public void RemoveCarFromCrossRoad(TrafficCarBehaviour car)
		{
			cars.Remove(car);
			car.OnCrossroad = false;
		}
	}
}
