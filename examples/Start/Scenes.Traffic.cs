using System.Collections.Generic;
using ParkingGame.TrafficCommon;
using ParkingGame.Traffic_v2;
using ParkingGame.Traffic_v2.Pool;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// A small road net: lane West runs east to a crossing at the origin, lane South runs north
		/// to it, and both lead into lane East. One car starts on each of the two routes the same
		/// distance from the crossing, so one gives way to the other; both loop. A pedestrian walks
		/// a pavement beside the road, and the GPS (sitting where the player starts, at the west
		/// end) has a path to the east end of the net, which GPSPath turns into a ribbon mesh.
		/// </summary>
		static void GameTraffic(Transform root)
		{
			TrafficLineGroup west = Lane(root, "Lane West", PointType.Traffic, new Vector3(-40f, 0f, 0f), new Vector3(10f, 0f, 0f), 5);
			TrafficLineGroup south = Lane(root, "Lane South", PointType.Traffic, new Vector3(0f, 0f, -40f), new Vector3(0f, 0f, 10f), 5);
			TrafficLineGroup east = Lane(root, "Lane East", PointType.Traffic, new Vector3(10f, 0f, 0f), new Vector3(10f, 0f, 0f), 4);
			west.nextGroups.Add(new GroupConnection(east, ParkingGame.Traffic_v2.Direction.Straight));
			south.nextGroups.Add(new GroupConnection(east, ParkingGame.Traffic_v2.Direction.Right));
			Lane(root, "Pavement", PointType.Pavement, new Vector3(-20f, 0f, 8f), new Vector3(5f, 0f, 0f), 9);

			GameObject crossing = new GameObject("Crossing");
			crossing.transform.parent = root;
			crossing.AddComponent<TrafficCrossing>().radius = 1f;

			GameObject routes = new GameObject("Traffic Routes");
			routes.transform.parent = root;
			TrafficRouteContainer container = routes.AddComponent<TrafficRouteContainer>();
			container.routes.Add(Route(west, east, SpawnType.Certain));
			container.routes.Add(Route(south, east, SpawnType.Begin));

			GameObject carPrefab = new GameObject("Traffic Car");
			carPrefab.transform.parent = root;
			carPrefab.SetActive(false);
			carPrefab.AddComponent<RouteWrapper>();
			GameObject pedestrianPrefab = new GameObject("Pedestrian");
			pedestrianPrefab.transform.parent = root;
			pedestrianPrefab.SetActive(false);
			GameObject walker = new GameObject("Walker");
			walker.transform.parent = pedestrianPrefab.transform;
			walker.AddComponent<Animator>();
			walker.AddComponent<PedestrianBehaviour>();

			GameObject traffic = new GameObject("Traffic");
			traffic.transform.parent = root;
			TrafficManager manager = traffic.AddComponent<TrafficManager>();
			manager.routeContainer = container;
			manager.vehiclePools.Add(new TrafficVehiclePoolData { vehicleType = TrafficVehicleType.Car0, vehiclePrefab = carPrefab, defaultVehiclePool = 2 });
			PedestrianManager pedestrians = traffic.AddComponent<PedestrianManager>();
			pedestrians.poolData.pedestrianPrefab = pedestrianPrefab;
			pedestrians.poolData.defaultPedestrianPool = 1;

			GameObject gpsObject = new GameObject("GPS");
			gpsObject.transform.parent = root;
			gpsObject.transform.position = new Vector3(-40f, 0f, 0f);
			TrafficGPS gps = gpsObject.AddComponent<TrafficGPS>();
			gpsObject.AddComponent<MeshFilter>();
			gpsObject.AddComponent<GPSPath>();
			Vector3 target = new Vector3(40f, 0f, 0f);
			gps.SetTargetPoint(gps.FindClosestTrafficPoints(target, false), target);
		}

		/// <summary>A lane of count points from start, step apart.</summary>
		static TrafficLineGroup Lane(Transform root, string name, PointType type, Vector3 start, Vector3 step, int count)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = root;
			TrafficLineGroup group = go.AddComponent<TrafficLineGroup>();
			group.pointType = type;
			for (int i = 0; i < count; i++)
			{
				group.points.Add(new TrafficPointData(start + step * i, Vector3.zero));
			}
			group.CachePoints();
			return group;
		}

		/// <summary>A looping route over two lanes with one car spawning at the first lane's start.</summary>
		static TrafficRoute Route(TrafficLineGroup first, TrafficLineGroup second, SpawnType spawnType)
		{
			TrafficRoute route = new TrafficRoute { RouteType = RouteType.Predefined, RoadEndAction = RoadEndAction.Loop };
			route.GroupsGUIDS = new List<string> { first.GUID, second.GUID };
			route.SpawnPoints = new List<SpawnPoint> { new SpawnPoint { PointId = 0, SpawnType = spawnType, VehicleType = TrafficVehicleType.Car0 } };
			return route;
		}
	}
}
