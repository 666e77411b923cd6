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
		/// Where the road net's crossing is: beside the player's route (the car starts at the origin
		/// and drives +z), so traffic and the pedestrian stay clear of it.
		/// </summary>
		public static readonly Vector3 TrafficNet = new Vector3(60f, 0f, 0f);

		/// <summary>
		/// A small road net beside the player's route: lane West runs east to a crossing at
		/// TrafficNet, lane South runs north to it, and both lead into lane East (each lane has a fixed
		/// GUID). The routes come with the level (its LevelElements/TrafficRoutes element): Career level1
		/// starts a car on each of two routes the same distance from the crossing, so one gives way to the
		/// other; both loop. A pedestrian walks a pavement beside the road, and the GPS (following the
		/// player; without one it sits at the west end) finds a path to the target the player taps on
		/// its map (GameGps, built after the round's GameManager), which GPSPath turns into a ribbon mesh. GPSStatus and TrafficStatus show
		/// the path and the cars.
		/// A stop sign stands on the player's route (its zone z 6.5-12, end line at z 12.5); the
		/// round is scored in comfort mode so the Comfort bar shows what the sign costs.
		/// </summary>
		static void GameTraffic(Transform root)
		{
			TrafficLineGroup west = Lane(root, "Lane West", LaneWest, PointType.Traffic, TrafficNet + new Vector3(-40f, 0f, 0f), new Vector3(10f, 0f, 0f), 5);
			TrafficLineGroup south = Lane(root, "Lane South", LaneSouth, PointType.Traffic, TrafficNet + new Vector3(0f, 0f, -40f), new Vector3(0f, 0f, 10f), 5);
			TrafficLineGroup east = Lane(root, "Lane East", LaneEast, PointType.Traffic, TrafficNet + new Vector3(10f, 0f, 0f), new Vector3(10f, 0f, 0f), 4);
			west.nextGroups.Add(new GroupConnection(east, ParkingGame.Traffic_v2.Direction.Straight));
			south.nextGroups.Add(new GroupConnection(east, ParkingGame.Traffic_v2.Direction.Right));
			Lane(root, "Pavement", "7a1e0000-0000-4000-8000-000000000004", PointType.Pavement, TrafficNet + new Vector3(-20f, 0f, 8f), new Vector3(5f, 0f, 0f), 9);

			GameObject crossing = new GameObject("Crossing");
			crossing.transform.parent = root;
			crossing.transform.position = TrafficNet;
			crossing.AddComponent<TrafficCrossing>().radius = 1f;

			GameObject carPrefab = Resources.Load<GameObject>("Traffic/Traffic Car");
			GameObject pedestrianPrefab = Resources.Load<GameObject>("Traffic/Pedestrian");

			GameObject traffic = new GameObject("Traffic");
			traffic.transform.parent = root;
			TrafficManager manager = traffic.AddComponent<TrafficManager>();
			manager.vehiclePools.Add(new TrafficVehiclePoolData { vehicleType = TrafficVehicleType.Car0, vehiclePrefab = carPrefab, defaultVehiclePool = 2 });
			PedestrianManager pedestrians = traffic.AddComponent<PedestrianManager>();
			pedestrians.poolData.pedestrianPrefab = pedestrianPrefab;
			pedestrians.poolData.defaultPedestrianPool = 1;

			GameObject gpsObject = new GameObject("GPS");
			gpsObject.transform.parent = root;
			gpsObject.transform.position = TrafficNet + new Vector3(-40f, 0f, 0f);
			TrafficGPS gps = gpsObject.AddComponent<TrafficGPS>();
			gpsObject.AddComponent<MeshFilter>();
			gpsObject.AddComponent<GPSPath>();
			Label gpsText = StatusText(root, "GPSStatus");
			gpsText.Text = "GPS: no target";
			gps.onPatchChanged += () => gpsText.Text = gps.pathPointsPositions.Count == 0 ? "GPS: no path"
				: "GPS path: " + gps.pathPointsPositions.Count + " points, " + gps.PathLength.ToString("0.#") + " m, from " + gps.pathPointsPositions[0] + " to " + gps.pathPointsPositions[gps.pathPointsPositions.Count - 1];
			StatusText(root, "TrafficStatus").gameObject.AddComponent<TrafficReport>();

			StopSign(root);
		}

		/// <summary>
		/// A stop sign facing +z on the player's route: its start line is the zone (z 6.5-12) and its
		/// end line a strip at z 12.5, both triggered by the Vehicle layer. Crossing the end line
		/// without having stood still in the zone costs a comfort point.
		/// </summary>
		static void StopSign(Transform root)
		{
			GameObject sign = Make("StopSign", root, new Vector3(3f, 0f, 6.5f));
			sign.AddComponent<SignStop>();
			int vehicle = 1 << LayerMask.NameToLayer("Vehicle");
			GameObject start = Make("Start Line", sign.transform);
			start.transform.position = new Vector3(0f, 0.5f, 9.25f);
			BoxCollider zone = start.AddComponent<BoxCollider>();
			zone.isTrigger = true;
			zone.size = new Vector3(6f, 2f, 5.5f);
			start.AddComponent<SignStartLineTrigger>().triggerLayer = vehicle;
			GameObject end = Make("End Line", sign.transform);
			end.transform.position = new Vector3(0f, 0.5f, 12.5f);
			BoxCollider line = end.AddComponent<BoxCollider>();
			line.isTrigger = true;
			line.size = new Vector3(6f, 2f, 0.5f);
			end.AddComponent<SignEndLineTrigger>().triggerLayer = vehicle;
		}

		static Label StatusText(Transform root, string name)
		{
			GameObject go = Make(name, root);
			go.AddComponent<exSpriteFont>();
			go.AddComponent<Readout>();
			return go.AddComponent<Label>();
		}

		/// <summary>The lanes' fixed GUIDs, by which the levels' routes (LevelElements/TrafficRoutes in their files) name them.</summary>
		const string LaneWest = "7a1e0000-0000-4000-8000-000000000001", LaneSouth = "7a1e0000-0000-4000-8000-000000000002", LaneEast = "7a1e0000-0000-4000-8000-000000000003";

		/// <summary>A lane of count points from start, step apart.</summary>
		static TrafficLineGroup Lane(Transform root, string name, string guid, PointType type, Vector3 start, Vector3 step, int count)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = root;
			TrafficLineGroup group = go.AddComponent<TrafficLineGroup>();
			group.GUID = guid;
			group.pointType = type;
			for (int i = 0; i < count; i++)
			{
				group.points.Add(new TrafficPointData(start + step * i, Vector3.zero));
			}
			group.CachePoints();
			return group;
		}
	}

	/// <summary>Each traffic car's place and whether it is on or waiting at the crossing, from the cars' own state.</summary>
	public class TrafficReport : MonoBehaviour
	{
		void LateUpdate()
		{
			if (TrafficManager.Instance == null) return;
			List<string> cars = new List<string>();
			foreach (RouteWrapper car in TrafficManager.Instance.cars)
			{
				TrafficCarBehaviour behaviour = car.GetComponent<TrafficCarBehaviour>();
				string state = !car.gameObject.activeInHierarchy ? "off" : behaviour.WaitingOnCrossroad ? "waiting at the crossing" : behaviour.OnCrossroad ? "on the crossing" : behaviour.Velocity > 0f ? "driving" : "stopped";
				Vector3 p = car.transform.position;
				cars.Add("car " + (cars.Count + 1) + " (" + p.x.ToString("0") + ", " + p.z.ToString("0") + ") " + state);
			}
			GetComponent<Label>().Text = "Traffic: " + string.Join("; ", cars);
		}
	}
}
