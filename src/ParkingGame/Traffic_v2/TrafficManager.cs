using System;
using System.Collections.Generic;
using System.Linq;
using ParkingGame.Gameplay;
using ParkingGame.Traffic_v2.Pool;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ParkingGame.Traffic_v2
{
	/// <summary>
	/// Links the level's routes to its lane groups, fills the vehicle pools and puts a car on each
	/// spawn point when a level is loaded. A Triggered route's cars wait until GroupTriggered is
	/// called with the route's index.
	/// </summary>
	public class TrafficManager : MonoBehaviour
	{
		public static TrafficManager Instance { get; private set; }

		/// <summary>
		/// Called by TrafficGroupTrigger with the index of the route to start.
		/// </summary>
		public Action<int> GroupTriggered;

		public TrafficRouteContainer routeContainer;

		public List<TrafficVehiclePoolData> vehiclePools = new List<TrafficVehiclePoolData>();

		[Range(0f, 1f)]
		public float optionalSpawnChance = 0.5f;

		public List<RouteWrapper> cars = new List<RouteWrapper>();

		private readonly Dictionary<TrafficVehiclePoolData, List<GameObject>> pools = new Dictionary<TrafficVehiclePoolData, List<GameObject>>();

		private void Awake()
		{
			Instance = this;
			GroupTriggered = OnGroupTriggered;
		}

		private void OnDestroy()
		{
			if (GameManager.Instance != null)
			{
				GameManager.Instance.LevelLoaded -= StartRoutes;
			}
			if (Instance == this)
			{
				Instance = null;
			}
		}

		private void Start()
		{
			foreach (TrafficVehiclePoolData data in vehiclePools)
			{
				List<GameObject> pool = new List<GameObject>();
				for (int i = 0; i < data.defaultVehiclePool; i++)
				{
					GameObject car = Instantiate(data.vehiclePrefab, transform);
					car.SetActive(false);
					pool.Add(car);
				}
				pools[data] = pool;
			}

			if (GameManager.Instance != null)
			{
				GameManager.Instance.LevelLoaded += StartRoutes;
			}
			StartRoutes();
		}

		/// <summary>
		/// Starts the loaded level's routes (the container its TrafficRouteSerializer element brings): the cars of the
		/// level before go back to their pools, then a car is put on each spawn point. A level without routes has no cars.
		/// </summary>
		private void StartRoutes()
		{
			foreach (RouteWrapper car in cars)
			{
				car.OnDisableVehicle();
			}
			if (routeContainer == null)
			{
				routeContainer = FindObjectOfType<TrafficRouteContainer>();
			}
			if (routeContainer == null)
			{
				return;
			}
			routeContainer.CacheRoutes(FindObjectsOfType<TrafficLineGroup>().ToList());
			foreach (TrafficRoute route in routeContainer.routes)
			{
				foreach (SpawnPoint spawnPoint in route.SpawnPoints)
				{
					if (spawnPoint.SpawnType != SpawnType.Optional || Random.value < optionalSpawnChance)
					{
						Spawn(route, spawnPoint);
					}
				}
			}
		}

		/// <summary>
		/// Takes a free car of the spawn point's type from its pool and starts it on the route.
		/// </summary>
		public RouteWrapper Spawn(TrafficRoute route, SpawnPoint spawnPoint)
		{
			if (spawnPoint.data == null || route.groups.Count == 0 || route.groups[0].Disabled)
			{
				return null;
			}
			TrafficVehiclePoolData data = vehiclePools.Find(p => p.vehicleType == spawnPoint.VehicleType);
			GameObject car = data == null ? null : pools[data].Find(c => !c.activeSelf);
			if (car == null)
			{
				return null;
			}
			car.SetActive(true);
			RouteWrapper wrapper = car.GetComponent<RouteWrapper>();
			wrapper.route = route;
			wrapper.InitRoute(spawnPoint.data, route.groups[0]);
			if (!cars.Contains(wrapper))
			{
				cars.Add(wrapper);
				if (TrafficGPS.Instance != null)
				{
					GameObject icon = TrafficGPS.Instance.RegisterTrafficCar(car.transform);
					if (icon != null)
					{
						icon.SetActive(true);
					}
				}
			}
			return wrapper;
		}

		private void OnGroupTriggered(int routeId)
		{
			if (routeContainer == null || routeId < 0 || routeId >= routeContainer.routes.Count)
			{
				return;
			}
			foreach (RouteWrapper car in cars)
			{
				if (car.route == routeContainer.routes[routeId])
				{
					car.SetTriggeredStartEvent();
				}
			}
		}
	}
}
