using GameStateRecording;
using ParkingGame.Traffic_v2;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The traffic's prefabs (the TrafficManager's and PedestrianManager's pools copy them), saved inactive as the
		/// pools expect: a traffic car and a pedestrian, each with a solid collider the player's car can crash into and the
		/// rewind recorder of what it records.
		/// </summary>
		static void RegisterTrafficPrefabs()
		{
			Host.RegisterPrefab("Traffic/Traffic Car", TrafficCar);
			Host.RegisterPrefab("Traffic/Pedestrian", Pedestrian);
			// A level's traffic routes, kept with the level (the TrafficManager starts them on each level load).
			Host.RegisterPrefab("LevelElements/TrafficRoutes", routes => routes.AddComponent<TrafficRouteSerializer>());
		}

		/// <summary>A car that follows its route, on the radar as an enemy; the MovingObjectStateRecorder takes its pose back on a rewind, the
		/// NewTrafficCarStateRecorder its place on the route.</summary>
		static void TrafficCar(GameObject car)
		{
			car.SetActive(false);
			car.AddComponent<RouteWrapper>();
			BoxCollider body = car.AddComponent<BoxCollider>();
			body.center = new Vector3(0f, 0.75f, 0f);
			body.size = new Vector3(2f, 1.5f, 4.5f);
			car.AddComponent<MovingObjectStateRecorder>();
			car.AddComponent<NewTrafficCarStateRecorder>();
			MRObjectDetectedOnRadar onRadar = car.AddComponent<MRObjectDetectedOnRadar>();
			onRadar.objectType = Radar3DObjectType.ENEMY;
			onRadar.updateRadarPosition = true;
		}

		/// <summary>The pooled pedestrian: its PedestrianStateRecorder on the root, the walker (PedestrianBehaviour, body) its first child.</summary>
		static void Pedestrian(GameObject pedestrian)
		{
			pedestrian.SetActive(false);
			GameObject walker = Make("Walker", pedestrian.transform);
			walker.AddComponent<Animator>();
			walker.AddComponent<PedestrianBehaviour>();
			BoxCollider body = walker.AddComponent<BoxCollider>();
			body.center = new Vector3(0f, 0.9f, 0f);
			body.size = new Vector3(0.6f, 1.8f, 0.6f);
			pedestrian.AddComponent<PedestrianStateRecorder>();
		}
	}
}
