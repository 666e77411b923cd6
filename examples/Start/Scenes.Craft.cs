using ParkingGame.Gameplay;
using ParkingGame.VehicleSettings;
using Performance;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>The craft's input holder (PlayerInput, steering options) when the scene has none.</summary>
		static void CraftInput(Transform root)
		{
			if (Object.FindObjectOfType<PlayerInput>() == null)
			{
				GameObject input = Make("PlayerInput", root);
				input.AddComponent<PlayerInput>();
				input.AddComponent<SteeringButtonsControll>();
				input.AddComponent<SteeringOptionsManager>();
			}
		}

		/// <summary>Layer of the airplane's wheel colliders.</summary>
		const int CraftWheelsLayer = 8;
		/// <summary>Layer of the runway the airplane may land on (not the road layer 9, whose contacts the airplane recounts).</summary>
		const int CraftLandingLayer = 10;

		/// <summary>
		/// The chosen craft in place of the car, at the level's start (GameManager places it), with the input
		/// holder (PlayerInput, steering options) and the vehicle settings the cameras read when the scene has none, its speed text (Velocity) and its
		/// touch controls: the airplane (FlightSimulator) on a runway 1000 units long with its FlightManager,
		/// finish monitor, flight camera, cockpit arrows, wing loop, engine smog, throttle lever, two joysticks, invert and brake buttons;
		/// the boat (Boat, BoatController) on the water with its rudders, propellers, wheel indicator,
		/// steering buttons and pedals; the spaceship (Spaceship with touch input) with its thrusters, steering
		/// buttons and pedals. Call it instead of GameVehicles when the vehicle type is not Car, after GameFlow
		/// (it takes the car's start lights, DelayStart, out).
		/// </summary>
		static void GameCraft(Transform root, VehicleType type)
		{
			CraftInput(root);
			// The vehicle's camera and steering settings, which the cameras read as the car's are.
			if (Object.FindObjectOfType<VehicleSettingsManager>() == null)
			{
				Make("VehicleSettings", root).AddComponent<VehicleSettingsManager>();
			}
			// The touch controls are read through the game camera's DragObserver.
			if (Object.FindObjectOfType<DragObserver>() == null)
			{
				GameObject guiCamera = GameObject.FindWithTag("MainCamera");
				if (guiCamera != null) guiCamera.AddComponent<DragObserver>();
			}
			// The start lights hold a car back (DelayStart looks for one when the vehicle loads); a craft starts by itself.
			DelayStart lights = Object.FindObjectOfType<DelayStart>();
			if (lights != null) Object.DestroyImmediate(lights);
			switch (type)
			{
				case VehicleType.Airplane:
					GameAirplane(root);
					break;
				case VehicleType.Boat:
					GameBoat(root);
					break;
				case VehicleType.Spaceship:
					GameSpaceship(root);
					break;
			}
		}

		static void GameAirplane(Transform root)
		{
			// The runway: its top is at height 0, from 20 behind the start to 980 ahead, long enough to take off, fly the
			// waypoints of the level and land again.
			GameObject runway = Make("LandingPlace", root, new Vector3(0f, -0.5f, 480f));
			runway.layer = CraftLandingLayer;
			runway.AddComponent<BoxCollider>().size = new Vector3(40f, 1f, 1000f);

			GameObject plane = Make("PlayerAirplane", root);
			Rigidbody body = plane.AddComponent<Rigidbody>();
			body.useGravity = false;
			body.mass = 20000f;
			// Its turning dies away once the stick is let go.
			body.angularDrag = 2f;
			// The fuselage clears the ground; only the three wheels touch it.
			plane.AddComponent<BoxCollider>().center = new Vector3(0f, 1.5f, 0f);
			plane.GetComponent<BoxCollider>().size = new Vector3(2f, 1f, 6f);
			CraftWheel(plane.transform, "NoseWheel", new Vector3(0f, 0.5f, 2f));
			CraftWheel(plane.transform, "LeftWheel", new Vector3(-1f, 0.5f, -1f));
			CraftWheel(plane.transform, "RightWheel", new Vector3(1f, 0.5f, -1f));
			GameObject model = Make("Model", plane.transform);
			GameObject propeller = Make("Propeller", model.transform, new Vector3(0f, 1.5f, 3f));
			Propeller prop = propeller.AddComponent<Propeller>();
			prop.SlowPropeller = CraftBlade(propeller.transform, "SlowPropeller");
			prop.FastPropeller1 = CraftBlade(propeller.transform, "FastPropeller1");
			prop.FastPropeller2 = CraftBlade(propeller.transform, "FastPropeller2");
			prop.FastPropeller3 = CraftBlade(propeller.transform, "FastPropeller3");
			model.AddComponent<activateTrails>();
			Make("WingTrail", model.transform).AddComponent<ParticleEmitter>();
			// The wings' loop (a blank placeholder clip) and the engine's start burst and smog.
			model.AddComponent<Animation>().AddClip(new AnimationClip { name = "wing", length = 1f }, "wing");
			model.AddComponent<WignAnim>();
			ConcordeEngineSmog engine = model.AddComponent<ConcordeEngineSmog>();
			engine.startEngine = Make("StartEngine", model.transform, new Vector3(0f, 1.5f, -3f)).AddComponent<ParticleSystem>();
			engine.smog = Make("Smog", model.transform, new Vector3(0f, 1.5f, -3f)).AddComponent<ParticleSystem>();

			FlightSimulator sim = plane.AddComponent<FlightSimulator>();
			sim.rayPoint = Make("RayPoint", plane.transform, new Vector3(0f, 0.5f, 0f));
			sim.altitudeCheckLayers = 1 << CraftLandingLayer;
			sim.airplaneVisualModel = model;
			sim.propellerSound = new PropellerSound { sound = plane.AddComponent<AudioSource>() };
			sim.propellerSound.sound.clip = new AudioClip { name = "Propeller", length = 1f };
			plane.AddComponent<ShowVelocity>().font = Make("Velocity", root).AddComponent<exSpriteFont>();
			Readout.Add(root, "FlightEffects", () => "Wing x" + model.GetComponent<Animation>()["wing"].speed.ToString("0.00")
				+ (engine.smog.isPlaying ? ", smog " + engine.smog.startSpeed.ToString("0.0") : ", no smog"));
			Readout.Add(root, "Flight", () => (sim.planeIsOnLand ? "on land" : "in the air") + ", altitude " + sim.altitude.ToString("0.0")
				+ ", waypoints " + FlightManager.Instance.numberOfVisitedWaypoints);

			GameObject flight = Make("FlightManager", root);
			FlightManager manager = flight.AddComponent<FlightManager>();
			flight.AddComponent<FlightFinishMonitor>();
			manager.wheelsLayer = 1 << CraftWheelsLayer;
			manager.landingAreaLayer = 1 << CraftLandingLayer;
			manager.landingPlaceMarker = Make("LandingPlaceMarker", root, new Vector3(0f, 0f, 500f));
			GameObject cockpit = Make("Cockpit", root, new Vector3(0f, 3f, -5f));
			manager.arrow_north = Make("ArrowNorth", cockpit.transform);
			manager.arrow_compass_rot_bone = Make("ArrowCompass", cockpit.transform);
			manager.arrow_speedMeter = Make("ArrowSpeedMeter", cockpit.transform);

			GameObject cam = Make("Flight Camera", root, new Vector3(0f, 5f, -20f));
			manager.CarCamera = cam.AddComponent<UnityEngine.Camera>();
			cam.AddComponent<FlightCamera>().target = plane.transform;

			// The touch controls, in front of the plane as the game camera sees them.
			GameObject controls = Make("FlightControls", root, new Vector3(0f, 0f, -5f));
			GameObject throttle = Make("Throttle", controls.transform, new Vector3(7f, -4f, 0f));
			throttle.AddComponent<BoxCollider>().size = new Vector3(1.2f, 3f, 0.1f);
			throttle.AddComponent<ObserverCollider>();
			ThrottleController lever = throttle.AddComponent<ThrottleController>();
			lever.leverTrans = Make("Lever", throttle.transform).transform;
			lever.leverTrans_MAX = Make("LeverMax", throttle.transform, new Vector3(0f, 2f, 0f)).transform;
			lever.barGreenParent = Make("SpeedBar", throttle.transform, new Vector3(1f, 0f, 0f)).transform;

			GameObject joystick = Make("Joystick", controls.transform, new Vector3(-6f, -3f, 0f));
			joystick.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 0.1f);
			joystick.AddComponent<ObserverCollider>();
			FlightJoystick stick = joystick.AddComponent<FlightJoystick>();
			stick.joystickRange = 1f;
			stick.lockJoy = false;
			stick.joystickTotal = Make("JoystickTotal", joystick.transform);
			stick.joystickOuterRing = Make("JoystickRing", stick.joystickTotal.transform);
			stick.joystickOuterRing.AddComponent<exSprite>();
			stick.joystickPad = Make("JoystickPad", stick.joystickTotal.transform);
			stick.joystickPad.AddComponent<exSprite>();

			// The plain stick of the same axes, above the first.
			GameObject simple = Make("SimpleJoystick", controls.transform, new Vector3(-5.5f, 1.5f, 0f));
			simple.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 0.1f);
			simple.AddComponent<ObserverCollider>();
			JoystickController simpleStick = simple.AddComponent<JoystickController>();
			simpleStick.joystickRange = 1f;
			simpleStick.joystickTotal = Make("SimpleJoystickTotal", simple.transform);
			simpleStick.joystickOuterRing = Make("SimpleJoystickRing", simpleStick.joystickTotal.transform);
			simpleStick.joystickPad = Make("SimpleJoystickPad", simpleStick.joystickTotal.transform);

			GameObject invert = Make("InvertJoystickButton", controls.transform, new Vector3(-8f, -1f, 0f));
			invert.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 0.1f);
			invert.AddComponent<ObserverCollider>();
			InvertJoystickButton invertButton = invert.AddComponent<InvertJoystickButton>();
			invertButton.visON = StateText("InvertOn", invert.transform, "INVERT ON");
			invertButton.visOFF = StateText("InvertOff", invert.transform, "INVERT OFF");

			GameObject brake = Make("BreakButton", controls.transform, new Vector3(5f, -4f, 0f));
			brake.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 0.1f);
			brake.AddComponent<ObserverCollider>();
			brake.AddComponent<BreakButton>();

			// The airplane aims at the shown marks of the waypoints: each waypoint of the level gets one.
			GameObject mark = Make("WaypointMark", root);
			mark.AddComponent<FBXWaypointVisual>().renderers = new Renderer[0];
			mark.SetActive(false);
			craftWaypointMark = mark.GetComponent<FBXWaypointVisual>();
			GameManager.InstanceInit += CraftOnGameManager;
		}

		static FBXWaypointVisual craftWaypointMark;

		static void CraftOnGameManager()
		{
			GameManager.InstanceInit -= CraftOnGameManager;
			GameManager.Instance.VehicleLoaded += CraftMarkWaypoints;
		}

		/// <summary>Runs when the airplane is placed, after the level's waypoints are made and before they start.</summary>
		static void CraftMarkWaypoints()
		{
			foreach (ParkingGame.Waypoints.Waypoint point in Object.FindObjectsOfType<ParkingGame.Waypoints.Waypoint>())
			{
				if (point.waypointVisual == null) point.waypointVisual = craftWaypointMark;
			}
		}

		static void CraftWheel(Transform plane, string name, Vector3 position)
		{
			GameObject wheel = Make(name, plane, position);
			wheel.layer = CraftWheelsLayer;
			wheel.AddComponent<BoxCollider>().size = new Vector3(0.3f, 1f, 0.3f);
		}

		static GameObject CraftBlade(Transform parent, string name)
		{
			GameObject blade = Make(name, parent);
			blade.AddComponent<MeshRenderer>();
			return blade;
		}

		static void GameBoat(Transform root)
		{
			if (Object.FindObjectOfType<DevicePerformance>() == null)
			{
				Make("Device Performance", root).AddComponent<DevicePerformance>();
			}
			GameObject water = Make("Water", root, new Vector3(0f, -0.5f, 0f));
			water.AddComponent<BoxCollider>().size = new Vector3(400f, 1f, 400f);
			WaterSurface surface = water.AddComponent<WaterSurface>();
			surface.lowWater = Make("LowWater", water.transform);
			surface.hqWater = Make("HqWater", water.transform);
			surface.hqWater.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Water"));
			surface.hqWater.AddComponent<WaterScript>();

			GameObject boat = Make("PlayerBoat", root);
			boat.layer = LayerMask.NameToLayer("Vehicle");
			Rigidbody body = boat.AddComponent<Rigidbody>();
			body.useGravity = false;
			body.freezeRotation = true;
			body.mass = 2000f;
			boat.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 5f);
			boat.AddComponent<BoatController>();
			boat.AddComponent<Boat>();
			RuddersAndPropellersRotation rotation = boat.AddComponent<RuddersAndPropellersRotation>();
			rotation.rudders = new[] { Make("Rudder", boat.transform, new Vector3(0f, -0.5f, -2.5f)).transform };
			rotation.propellers = new[]
			{
				Make("LeftPropeller", boat.transform, new Vector3(-0.5f, -0.5f, -2.4f)).transform,
				Make("RightPropeller", boat.transform, new Vector3(0.5f, -0.5f, -2.4f)).transform
			};
			Make("EngineSplash", boat.transform, new Vector3(0f, 0f, -2.5f)).AddComponent<WaterSplashCreator>();
			boat.AddComponent<ShowVelocity>().font = Make("Velocity", root).AddComponent<exSpriteFont>();
			Make("WheelCourse", root, new Vector3(0f, 3f, -5f)).AddComponent<BoatWheelCoursIndicator>().wheelTrans = boat.transform;

			CraftDriveControls(root, "BoatControls");
		}

		static void GameSpaceship(Transform root)
		{
			GameObject ship = Make("PlayerSpaceship", root);
			ship.layer = LayerMask.NameToLayer("Vehicle");
			Rigidbody body = ship.AddComponent<Rigidbody>();
			body.useGravity = false;
			body.mass = 1000f;
			// Its turning dies away once the steering is let go.
			body.angularDrag = 2f;
			ship.AddComponent<BoxCollider>().size = new Vector3(3f, 1f, 6f);
			ship.AddComponent<TouchSpaceshipController>();
			Spaceship spaceship = ship.AddComponent<Spaceship>();
			spaceship.type = Spaceship.ThrustersType.Relative;
			spaceship.centerOfMass = Make("CenterOfMass", ship.transform).transform;
			// A thruster pushes against its own forward axis: the main engine faces back, the brake faces ahead.
			CraftThruster(ship.transform, "MainThruster", new Vector3(0f, 0f, -3f), 180f, Thruster.ThrusterType.Forward, 10000f);
			CraftThruster(ship.transform, "BrakeThruster", new Vector3(0f, 0f, 3f), 0f, Thruster.ThrusterType.Brakes, 5000f);
			CraftThruster(ship.transform, "TurnThruster", Vector3.zero, 0f, Thruster.ThrusterType.Horizontal, 1000f);
			ship.AddComponent<ShowVelocity>().font = Make("Velocity", root).AddComponent<exSpriteFont>();

			CraftDriveControls(root, "SpaceshipControls");
		}

		static void CraftThruster(Transform ship, string name, Vector3 position, float yaw, Thruster.ThrusterType type, float maxForce)
		{
			GameObject go = Make(name, ship, position);
			go.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
			Thruster thruster = go.AddComponent<Thruster>();
			thruster.type = type;
			thruster.maxForce = maxForce;
		}

		/// <summary>Steering buttons and the two pedals, where the car has them.</summary>
		static GameObject CraftDriveControls(Transform root, string name)
		{
			GameObject controls = Make(name, root, new Vector3(0f, 0f, -5f));
			ButtonSteer steer = Make("Steering", controls.transform).AddComponent<ButtonSteer>();
			steer.name = "Steer";
			steer.buttons = new ButtonSteer.Buttons
			{
				buttonLeft = TouchButton("SteerLeftButton", controls.transform, -8f, -4f),
				buttonRight = TouchButton("SteerRightButton", controls.transform, -6.5f, -4f)
			};
			AddPedal("BrakePedal", controls.transform, 6.5f, "Brakes");
			AddPedal("ThrottlePedal", controls.transform, 8f, "Throttle");
			return controls;
		}
	}
}
