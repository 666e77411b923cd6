using System.Collections.Generic;
using System.Linq;
using ParkingGame.Traffic_v2.Pool;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
	/// <summary>
	/// Fills the pedestrian pool when the level starts, spreads the pedestrians over the pavement
	/// lanes and hides the ones knocked down a while ago.
	/// </summary>
	public class PedestrianManager : MonoBehaviour
	{
		public static PedestrianManager Instance { get; private set; }

		public PedestrianPoolData poolData = new PedestrianPoolData();

		/// <summary>
		/// Seconds a knocked-down pedestrian stays in sight.
		/// </summary>
		public float crashedHideDelay = 5f;

		public List<PedestrianBehaviour> activePedestrians = new List<PedestrianBehaviour>();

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

		private void Start()
		{
			List<TrafficLineGroup> pavements = FindObjectsOfType<TrafficLineGroup>()
				.Where(g => g.pointType == PointType.Pavement && !g.Disabled && g.points.Count > 1).ToList();
			if (pavements.Count == 0 || poolData.pedestrianPrefab == null)
			{
				return;
			}
			for (int i = 0; i < poolData.defaultPedestrianPool; i++)
			{
				GameObject pedestrian = Instantiate(poolData.pedestrianPrefab, transform);
				pedestrian.SetActive(true);
				PedestrianBehaviour behaviour = pedestrian.transform.GetChild(0).GetComponent<PedestrianBehaviour>();
				TrafficLineGroup group = pavements[i % pavements.Count];
				behaviour.Init(group, i / pavements.Count % group.points.Count);
				UpdatePedestrianStatus(behaviour, true);
			}
		}

		private void Update()
		{
			foreach (PedestrianBehaviour pedestrian in activePedestrians.ToList())
			{
				if (pedestrian.Crashed && Time.time - pedestrian.InvisibleStartTime > crashedHideDelay)
				{
					pedestrian.gameObject.SetActive(false);
					UpdatePedestrianStatus(pedestrian, false);
				}
			}
		}

		/// <summary>
		/// Keeps the list of pedestrians in play up to date when one is shown or hidden.
		/// </summary>
		public void UpdatePedestrianStatus(PedestrianBehaviour pedestrian, bool active)
		{
			if (!active)
			{
				activePedestrians.Remove(pedestrian);
			}
			else if (!activePedestrians.Contains(pedestrian))
			{
				activePedestrians.Add(pedestrian);
			}
		}
	}
}
