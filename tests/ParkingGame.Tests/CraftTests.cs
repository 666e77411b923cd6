/*
 * Checks that each non-car vehicle kind replaces the car in the game scene and answers its
 * controls. The airplane gets throttle lever, stick, inverting, landing and full menu rounds; the
 * boat gets steering, reverse and rudder checks; the spaceship gets the throttle pedal. LoadGame
 * sets the vehicle type, loads the scene, and asserts the vehicle before handing it back. Pitch
 * turns Euler x into a signed angle for the attitude checks. The helicopter test builds its own
 * camera, input and pads instead of loading a scene.
 */
using System.Linq;
using ParkingGame.Gameplay;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>The other vehicle kinds in the start's game scene: the airplane, the boat, the spaceship, and the helicopter's pads.</summary>
	public class CraftTests : HostTest
	{
		static T LoadGame<T>(VehicleType type) where T : Vehicle
		{
			Start.Scenes.Register();
			Settings.GameSettings.Instance.levelSettings.VehicleType = type;
			Host.LoadScene(UnitySceneManager.GameSceneName);
			Host.RunFrames(2);
			// LoadGame asserts rather than only returning: the vehicle found must be the one
			// GameManager holds, and no Car may exist.
			T vehicle = Object.FindObjectOfType<T>();
			Assert.NotNull(vehicle);
			Assert.Same(vehicle, GameManager.Instance.Vehicle);
			Assert.Null(Object.FindObjectOfType<Car>());
			return vehicle;
		}

		static float Pitch(Transform t)
		{
			// Euler x comes back in [0, 360). Values above 180 are shifted down, so a slightly
			// raised nose reading 358 becomes -2.
			float x = t.eulerAngles.x;
			return x > 180f ? x - 360f : x;
		}

		[Fact]
		public void TheAirplaneChosenInTheMenuTakesTheCarsPlaceInTheLevel()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(2);
			Tap("AirplaneButton");
			Tap("level1");
			Host.RunFrames(2);
			// Two frames after the tap, the loaded level name must already be the game scene.
			Assert.Equal(UnitySceneManager.GameSceneName, Application.loadedLevelName);
			FlightSimulator plane = Object.FindObjectOfType<FlightSimulator>();
			Assert.NotNull(plane);
			Assert.Same(plane, GameManager.Instance.Vehicle);
			Assert.Null(Object.FindObjectOfType<Car>());
		}

		[Fact]
		public void TheAirplaneTakesThrottleAndStickAndChangesSpeedAndAttitude()
		{
			FlightSimulator plane = LoadGame<FlightSimulator>(VehicleType.Airplane);
			Assert.Same(plane, FlightManager.Instance.flightSim);

			// Pushing the throttle lever up starts the round and speeds the airplane up along the runway.
			Host.Touch(0, ScreenPoint("Throttle"), TouchPhase.Began);
			Host.RunFrames(1);
			// The move comes a frame after the touch began. It drags the lever one unit above
			// LeverMax, which pushes it to the top.
			Host.Touch(0, ScreenPoint("LeverMax", Vector3.up), TouchPhase.Moved);
			Host.RunFrames(60);
			Assert.True(PlayerInput.Instance.Throttle > 0.5f);
			Assert.True(GameManager.Instance.IsGameStarted);
			Host.RunFrames(60);
			Assert.True(plane.Velocity > 1f);
			Assert.True(plane.speedRelativeToMax > 0.1f);
			Assert.True(plane.transform.position.z > 1f);
			// While rolling, pitch must stay at 0 to two decimals.
			Assert.Equal(0f, Pitch(plane.transform), 2);

			// Up in the air (clear of the waypoints), pulling the stick down lifts the nose and the airplane climbs.
			plane.transform.position = new Vector3(0f, 30f, 0f);
			// Five frames let the plane notice it was lifted to 30 m before the air checks run.
			Host.RunFrames(5);
			Assert.False(plane.planeIsOnLand);
			Assert.True(plane.altitude > 25f);
			Host.Touch(1, ScreenPoint("Joystick"), TouchPhase.Began);
			Host.RunFrames(2);
			// Touch id 1 leaves the lever touch 0 held while the stick is pulled two units down.
			Host.Touch(1, ScreenPoint("Joystick", Vector3.down * 2f), TouchPhase.Moved);
			Host.RunFrames(30);
			Assert.True(PlayerInput.Instance.CyclicUpDown < -0.5f);
			Assert.True(Pitch(plane.transform) < -2f);
			float height = plane.transform.position.y;
			Host.RunFrames(30);
			Assert.True(plane.transform.position.y > height);

			// Let go on the lever, it stays; the brake pulls it back to zero.
			Host.Touch(0, ScreenPoint("Throttle"), TouchPhase.Ended);
			Host.RunFrames(1);
			// Throttle stays above 0.5 after the lever is released. BreakAirplane must then bring
			// it to exactly 0 within 100 frames.
			Assert.True(PlayerInput.Instance.Throttle > 0.5f);
			FlyScript.BreakAirplane();
			Host.RunFrames(100);
			Assert.Equal(0f, PlayerInput.Instance.Throttle);
		}

		[Fact]
		public void InvertingTheStickFlipsItsPitch()
		{
			LoadGame<FlightSimulator>(VehicleType.Airplane);
			// Began and Ended with frames between form one tap. The InvertOn object appearing
			// shows that the toggle took effect.
			Host.Touch(0, ScreenPoint("InvertJoystickButton"), TouchPhase.Began);
			Host.RunFrames(2);
			Host.Touch(0, ScreenPoint("InvertJoystickButton"), TouchPhase.Ended);
			Host.RunFrames(2);
			Assert.True(GameObject.Find("InvertOn") != null);

			// The stick pulled down now pitches the airplane down: its pitch is inverted once, not twice.
			Host.Touch(1, ScreenPoint("Joystick"), TouchPhase.Began);
			Host.RunFrames(2);
			Host.Touch(1, ScreenPoint("Joystick", Vector3.down * 2f), TouchPhase.Moved);
			Host.RunFrames(30);
			// An uninverted pull-down gives CyclicUpDown below -0.5. With invert on, the flight
			// manager's vertical axis must come out above 0.5, a single sign flip.
			Assert.True(FlightManager.Instance.axisVertical > 0.5f);
		}

		[Fact]
		public void LandingOnTheLandingPlaceAfterTheWaypointsFinishesTheLevel()
		{
			FlightSimulator plane = LoadGame<FlightSimulator>(VehicleType.Airplane);
			// Two frames of up arrow start the round. The key is released so later frames add no
			// throttle.
			Host.SetKey(KeyCode.UpArrow, true);
			Host.RunFrames(2);
			Assert.True(GameManager.Instance.IsGameStarted);
			Host.SetKey(KeyCode.UpArrow, false);

			// Flown over both waypoints (away from the car's parking place): the level waits for the touchdown.
			plane.transform.position = new Vector3(0f, 30f, -15f);
			Host.RunFrames(3);
			Assert.False(plane.planeIsOnLand);
			// The waypoints are sorted by index and entered by direct calls, so the manager sees
			// them in sequence without flying the route.
			foreach (ParkingGame.Waypoints.Waypoint point in Object.FindObjectsOfType<ParkingGame.Waypoints.Waypoint>().OrderBy(w => w.index))
			{
				ParkingGame.Waypoints.WaypointManager.Instance.HandleWaypointEntered(point);
			}
			Assert.True(ParkingGame.Waypoints.WaypointManager.Instance.VisitedAll);
			Assert.Equal(2, FlightManager.Instance.numberOfVisitedWaypoints);
			Host.RunFrames(5);
			// With all waypoints visited, the state is still Playing because the round waits for
			// touchdown.
			Assert.Equal(GameState.Playing, GameManager.Instance.GameState);

			// Slow, wheels down on the runway.
			plane.GetComponent<Rigidbody>().velocity = Vector3.zero;
			// The plane is placed level and still at z 100 on the runway. Since IsVehicleParked is
			// false, the Finished result shows that landing, not parking, ends the round.
			plane.transform.position = new Vector3(0f, 0f, 100f);
			plane.transform.rotation = Quaternion.identity;
			Host.RunFrames(5);
			Assert.True(plane.planeIsOnLand);
			Assert.False(GameManager.Instance.IsVehicleParked());
			Assert.Equal(GameResult.Finished, GameManager.Instance.GameResult);
		}

		[Fact]
		public void TheAirplanesLevelHasItsWaypointsInTheAirSoARollAlongTheRunwayDoesNotEndIt()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(2);
			Tap("AirplaneButton");
			Tap("level1");
			Host.RunFrames(60);
			Host.SetAxis("Vertical", 1f);
			// After 300 frames of full throttle the plane is still on the runway. Every waypoint
			// sits above 5 m, so rolling cannot reach them.
			Host.RunFrames(300);
			Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
			Assert.True(Object.FindObjectOfType<FlightSimulator>().planeIsOnLand);
			Assert.All(Object.FindObjectsOfType<ParkingGame.Waypoints.Waypoint>(), point => Assert.True(point.transform.position.y > 5f));
		}

		[Fact]
		public void TheAirplanesRoundOfCareerLevel2PassesItsWaypointsInTheAirAndEndsParked()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(2);
			// Unlocking all levels first makes level2 tappable.
			Host.ClickGui("UNLOCK ALL LEVELS");
			Host.RunFrames(30);
			Tap("AirplaneButton");
			Host.RunFrames(30);
			Tap("level2");
			Host.RunFrames(60);
			// The README's airplane round: roll, lift off, nose down over the waypoints, land.
			Host.SetAxis("Vertical", 1f);
			Host.RunFrames(250);
			Start.Program.Drag("Joystick", 0f, -25f, 10);
			Host.RunFrames(150);
			Host.SetAxis("Vertical", 0f);
			Start.Program.Drag("Joystick", 0f, 60f, 20);
			Host.RunFrames(500);
			// Two visited waypoints and the "PARKED!" result text after 500 frames confirm that
			// the whole manoeuvre succeeded.
			Assert.Equal(2, FlightManager.Instance.numberOfVisitedWaypoints);
			Assert.Equal("PARKED!", GameObject.Find("Result").GetComponent<exSpriteFont>().text);
		}

		[Fact]
		public void TheBoatAnswersItsSteeringAndReversesWithAutoReverse()
		{
			Boat boat = LoadGame<Boat>(VehicleType.Boat);
			BoatController controller = BoatController.Instance;
			Assert.Same(boat.BoatController, controller);
			Assert.NotNull(controller.engineSpume);

			Host.SetKey(KeyCode.UpArrow, true);
			// A hundred frames of forward must move the boat over 3 units along z and show the
			// engine spume.
			Host.RunFrames(100);
			Assert.True(boat.transform.position.z > 3f);
			Assert.True(controller.engineSpume.gameObject.activeSelf);

			Host.SetKey(KeyCode.RightArrow, true);
			Host.RunFrames(50);
			Assert.True(boat.transform.position.x > 0.5f);
			// A yaw between 10 and 180 degrees means a turn to the right, not a wrap to the left
			// side.
			Assert.True(boat.transform.eulerAngles.y > 10f && boat.transform.eulerAngles.y < 180f);
			Host.SetKey(KeyCode.RightArrow, false);
			Host.SetKey(KeyCode.UpArrow, false);

			// The steering sensitivity the settings hand on reaches the boat's controller.
			PlayerInput.Instance.SteeringSensitivity = 1.5f;
			// No frames run between setting the sensitivity and reading it, so PlayerInput must
			// pass it on at once.
			Assert.Equal(1.5f, controller.steerSensivity);

			// With manual reverse the brake only stops the boat; without it, the boat backs away.
			PlayerInput.Instance.ManualReverse = true;
			Host.SetKey(KeyCode.DownArrow, true);
			Host.RunFrames(300);
			Vector3 forward = boat.transform.forward;
			// With manual reverse, 300 frames of brake must leave no backward motion (dot with
			// forward above -0.01). Clearing it must set autoReverse immediately, and 100 frames
			// later the boat must be backing at over 1 unit a second.
			Assert.True(Vector3.Dot(boat.GetComponent<Rigidbody>().velocity, forward) > -0.01f);
			PlayerInput.Instance.ManualReverse = false;
			Assert.True(controller.autoReverse);
			Host.RunFrames(100);
			Assert.True(Vector3.Dot(boat.GetComponent<Rigidbody>().velocity, forward) < -1f);
		}

		[Fact]
		public void TheBoatsRudderTurnsToItsFullAngleAndStopsThere()
		{
			LoadGame<Boat>(VehicleType.Boat);
			Transform rudder = GameObject.Find("Rudder").transform;
			// Steering right aims the rudder at 45 degrees below its start yaw of 0; at 20 degrees a second it is there in 2.25 s.
			Host.SetKey(KeyCode.RightArrow, true);
			Host.RunFrames(250);
			// DeltaAngle turns the stored local yaw into a signed angle, so 315 reads as -45.
			Assert.InRange(Mathf.DeltaAngle(0f, rudder.localEulerAngles.y), -45.5f, -44.5f);
		}

		[Fact]
		public void TheSpaceshipFliesFromTouchInput()
		{
			Spaceship ship = LoadGame<Spaceship>(VehicleType.Spaceship);
			// The pedal is only pressed and held, never moved, for 100 frames.
			Host.Touch(0, ScreenPoint("ThrottlePedal"), TouchPhase.Began);
			Host.RunFrames(100);
			Assert.True(PlayerInput.Instance.Throttle > 0.5f);
			Assert.True(ship.Velocity > 1f);
			Assert.True(ship.transform.position.z > 0.5f);
		}

		/// <summary>
		/// Builds a 3 by 3 pad, thin in z, at the given x with drag-observer and dpad components.
		/// The caller then adds the pad's controller.
		/// </summary>
		static GameObject HeliPad(string name, float x)
		{
			GameObject pad = new GameObject(name);
			pad.transform.position = new Vector3(x, 0f, 0f);
			pad.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 0.1f);
			pad.AddComponent<ObserverCollider>();
			pad.AddComponent<DynamicDpad>();
			return pad;
		}

		[Fact]
		public void TheHelicopterPadsFeedTheCyclicAndThrottleOnlyWithAHelicopter()
		{
			// The orthographic camera of size 5 at z -10, with a DragObserver, lets screen points
			// reach the pads at x -4 and 4.
			GameObject cam = new GameObject("Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0f, 0f, -10f);
			Camera camera = cam.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 5f;
			cam.AddComponent<DragObserver>();
			new GameObject("PlayerInput").AddComponent<PlayerInput>();
			HeliPad("Cyclic", -4f).AddComponent<CyclicController>();
			HeliPad("ThrottleTail", 4f).AddComponent<ThrottleTailController>();
			Host.RunFrames(1);

			// The cyclic pad pushed right (0.6) and a little down (inside the dead zone), the other pushed up.
			Host.Touch(0, ScreenPoint("Cyclic"), TouchPhase.Began);
			Host.Touch(1, ScreenPoint("ThrottleTail"), TouchPhase.Began);
			Host.RunFrames(1);
			Host.Touch(0, ScreenPoint("Cyclic", new Vector3(0.6f, -0.05f, 0f)), TouchPhase.Moved);
			Host.Touch(1, ScreenPoint("ThrottleTail", new Vector3(0f, 0.7f, 0f)), TouchPhase.Moved);
			Host.RunFrames(2);
			// With no HeliController in the scene, neither pad changes PlayerInput.
			Assert.Equal(0f, PlayerInput.Instance.CyclicLeftRight);
			Assert.Equal(0f, PlayerInput.Instance.Throttle);

			// Once a HeliController exists, the same moves are sent again. Right 0.6 passes
			// through to the cyclic, the -0.05 down stays in the dead zone and reads 0, and 0.7 up
			// reads as full throttle, 1.
			new GameObject("Helicopter").AddComponent<HeliController>();
			Host.Touch(0, ScreenPoint("Cyclic", new Vector3(0.6f, -0.05f, 0f)), TouchPhase.Moved);
			Host.Touch(1, ScreenPoint("ThrottleTail", new Vector3(0f, 0.7f, 0f)), TouchPhase.Moved);
			Host.RunFrames(2);
			Assert.Equal(0.6f, PlayerInput.Instance.CyclicLeftRight, 2);
			Assert.Equal(0f, PlayerInput.Instance.CyclicUpDown);
			Assert.Equal(1f, PlayerInput.Instance.Throttle);
		}
	}
}
