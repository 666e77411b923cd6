/*
 * Loads the game scene through the test host and checks the GPS minimap, the full map, the radar
 * pointers and several camera behaviours. Every test starts with LoadGame, which registers the
 * start's scenes, loads the game scene and lets 4.5 seconds of play pass. Drive applies throttle
 * and steering, then holds the handbrake so the car has stopped before anything is compared. Flat
 * compares positions on the ground plane only.
 */
using System.Linq;
using ParkingGame.Cameras;
using ParkingGame.Gameplay;
using ParkingGame.Traffic_v2;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>The GPS's map parts, the radar's traffic and targets, and the camera helpers, in the start's game scene.</summary>
	public class MapAndViewsTests : HostTest
	{
		static Vehicle LoadGame()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.GameSceneName);
			Host.RunFrames(2);
			Host.RunSeconds(4.5f);
			return GameManager.Instance.Vehicle;
		}

		/// <summary>Drives for the frames given, then stops the car with the handbrake.</summary>
		static void Drive(float throttle, float steer, int frames)
		{
			Host.SetAxis("Vertical", throttle);
			Host.SetAxis("Horizontal", steer);
			Host.RunFrames(frames);
			Host.SetAxis("Vertical", 0f);
			Host.SetAxis("Horizontal", 0f);
			Host.SetKey(KeyCode.Space, true);
			Host.RunFrames(100);
			Host.SetKey(KeyCode.Space, false);
		}

		/// <summary>
		/// Keeps the world x and z and drops the height, so (3, 7, -2) becomes (3, -2).
		/// </summary>
		static Vector2 Flat(Vector3 v) => new Vector2(v.x, v.z);

		[Fact]
		public void TheRadarShowsTheTrafficCarsAndTheWaypointsWithinTheRadarCamerasRange()
		{
			LoadGame();
			MRRadarPointer[] pointers = GameObject.Find("Radar").GetComponentsInChildren<MRRadarPointer>(true).Where(p => p.ObjectPointed != null).ToArray();
			Assert.Equal(2, pointers.Count(p => p.pointerType == Radar3DObjectType.ENEMY));
			Assert.Equal(new[] { 0, 1 }, pointers.Where(p => p.pointerType == Radar3DObjectType.TARGET).Select(p => p.ObjectPointed.GetComponent<ParkingGame.Waypoints.Waypoint>().index).OrderBy(n => n));

			Transform radarCamera = GameObject.Find("Radar Camera").transform;
			MRRadarPointer car = pointers.First(p => p.pointerType == Radar3DObjectType.ENEMY);
			// Waits up to 300 frames for the traffic car to move beyond 62 units from the radar
			// camera on the ground plane. The extra frame after the loop lets the pointer react to
			// that last position before its state is read.
			for (int i = 0; i < 300 && Vector2.Distance(Flat(car.ObjectPointed.transform.position), Flat(radarCamera.position)) < 62f; i++) Host.RunFrames(1);
			Host.RunFrames(1);
			Assert.False(car.gameObject.activeSelf);

			// Places the player 20 units behind the traffic car. Within three frames the asserts
			// expect the pointer to be active again and to sit under the car.
			GameManager.Instance.Vehicle.transform.position = car.ObjectPointed.transform.position + new Vector3(0f, 0f, -20f);
			Host.RunFrames(3);
			Assert.True(car.gameObject.activeSelf);
			Assert.True(Vector2.Distance(Flat(car.ObjectPointed.transform.position), Flat(car.transform.position)) < 1f);
		}

		[Fact]
		public void TheMinimapCameraFollowsTheCarAndTheTrafficIconsLieWhereTheCarsAreSeenFromIt()
		{
			Vehicle vehicle = LoadGame();
			Camera minimapCamera = TrafficGPS.Instance.minimapCamera;
			GPSMarker[] icons = GameObject.Find("Minimap").GetComponentsInChildren<GPSMarker>();
			Assert.Equal(2, icons.Length);
			// Converts world units to minimap units. With an orthographic size of 32 the factor is
			// 2 / 32 * 64 = 4, so a car 10 units along +z from the player is expected 40 units up
			// the map.
			float scale = 2f / minimapCamera.orthographicSize * 64f;
			foreach (GPSMarker icon in icons)
			{
				Vector2 expected = Flat(icon.followTarget.position - vehicle.transform.position) * scale;
				Assert.True(Vector2.Distance(expected, icon.GetComponent<RectTransform>().anchoredPosition) < 2f, expected + " " + icon.GetComponent<RectTransform>().anchoredPosition);
			}

			Drive(1f, 1f, 60);
			Host.RunFrames(3);
			// The turn of more than 20 degrees makes the yaw check below meaningful, because at
			// zero yaw the turned and unturned offsets would be the same.
			Assert.True(vehicle.transform.eulerAngles.y > 20f);
			Assert.Equal(vehicle.transform.eulerAngles.y, minimapCamera.transform.eulerAngles.y, 1);
			Assert.Equal(Flat(vehicle.transform.position), Flat(minimapCamera.transform.position));
			Assert.Equal(1050f, minimapCamera.transform.position.y);
			foreach (GPSMarker icon in icons)
			{
				// Turned against the minimap camera: the bearing on the map is the bearing from the car less its yaw.
				Vector3 relative = icon.followTarget.position - vehicle.transform.position;
				// For example, at a yaw of 90 degrees an offset of (10, 0, 0) turns into (0, 0,
				// 10) and shows straight up on the map.
				Vector3 turned = Quaternion.Euler(0f, -minimapCamera.transform.eulerAngles.y, 0f) * relative;
				Vector2 shown = icon.GetComponent<RectTransform>().anchoredPosition;
				Assert.True(Vector2.Distance(Flat(turned) * scale, shown) < 3f, turned + " " + shown);
			}
		}

		[Fact]
		public void TheMapButtonOpensTheMapWithThePlayersIconInTheMinimapsPlace()
		{
			Vehicle vehicle = LoadGame();
			Drive(1f, 1f, 40);
			GameObject minimap = GameObject.Find("Minimap");
			Start.Program.Tap("MapButton");
			GameObject map = GameObject.Find("GPSMap");
			Assert.NotNull(map);
			Assert.False(minimap.activeSelf);
			Assert.False(TrafficGPS.Instance.minimapCamera.gameObject.activeSelf);
			RectTransform icon = map.GetComponentInChildren<GPSMarkerPlayer>().GetComponent<RectTransform>();
			// The full map uses half a map unit per world unit. A car at (40, 0, -10) therefore
			// puts the icon at (20, -5).
			Assert.Equal(Flat(vehicle.transform.position) * 0.5f, icon.anchoredPosition);
			Assert.Equal(360f - vehicle.transform.eulerAngles.y, icon.localEulerAngles.z, 1);

			Start.Program.Tap("MapButton");
			Assert.False(map.activeSelf);
			Assert.True(minimap.activeSelf);
			Assert.True(TrafficGPS.Instance.minimapCamera.gameObject.activeSelf);
		}

		[Fact]
		public void TheWaypointLabelsFaceTheCameraTheCoinTurnsAsItAndTheSideCameraKeepsBehindTheCar()
		{
			Vehicle vehicle = LoadGame();
			Drive(1f, 1f, 30);
			Host.RunFrames(2);
			Transform cam = CameraSettingsManager.Instance.CarCamera.transform;
			Transform label = Object.FindObjectsOfType<ParkingGame.Waypoints.LabeledWaypoint>().First(w => w.index == 1).font.transform;
			Assert.True(Vector3.Distance((cam.position - label.position).normalized, label.forward) < 0.05f);
			Assert.True(Quaternion.Angle(cam.rotation, GameObject.Find("CoinSprite").transform.rotation) < 3f);

			Transform side = GameObject.Find("Side Camera").transform;
			// The side camera keeps a fixed world offset of 10 up and 10 back, which does not turn
			// with the car, and it looks straight at the car's position.
			Assert.Equal(vehicle.transform.position + new Vector3(0f, 10f, -10f), side.position);
			Assert.True(Vector3.Distance((vehicle.transform.position - side.position).normalized, side.forward) < 0.001f);
		}

		[Fact]
		public void TheFrameRateIsCapped()
		{
			// Setting -1 first shows that the 30 read afterwards was set by loading the scene, not
			// left over from an earlier test.
			Application.targetFrameRate = -1;
			LoadGame();
			Assert.Equal(30, Application.targetFrameRate);
		}

		[Fact]
		public void DraggingTheLookPadTurnsTheCabCameraUntilLetGo()
		{
			LoadGame();
			Transform cabCam = GameObject.Find("Cab Camera").transform;
			float yaw = cabCam.localEulerAngles.y;
			Vector2 point = ScreenPoint("LookPad");
			Host.Touch(0, point, TouchPhase.Began);
			Host.RunFrames(1);
			// Four frames of a held 36-unit drag turn the cab camera by more than 10 degrees.
			// Ending the touch must then zero both of the pad's axes.
			Host.Touch(0, point + new Vector2(36f, 0f), TouchPhase.Moved);
			Host.RunFrames(4);
			Assert.Equal(0.5f, cabCam.GetComponent<DynamicDpad>().Axes.x, 2);
			Assert.True(Mathf.DeltaAngle(yaw, cabCam.localEulerAngles.y) > 10f);
			Host.Touch(0, point + new Vector2(36f, 0f), TouchPhase.Ended);
			Host.RunFrames(1);
			Assert.Equal(Vector2.zero, cabCam.GetComponent<DynamicDpad>().Axes);
		}
	}
}
