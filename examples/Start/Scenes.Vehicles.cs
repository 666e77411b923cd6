using ParkingGame.VehicleSettings;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The player's car at the origin facing +z (a Car on the UnityCar stand-in, driven by
		/// TouchScreenCarController from PlayerInput: arrow keys, the Vertical/Horizontal axes, Space
		/// for the handbrake, pad shoulder buttons for gears), its speed text, and the touch controls
		/// that the game camera sees: steering buttons, pedals, the gear stick with its indicator and
		/// the car's function buttons (horn, blinkers, seatbelt, wipers, gears, sport, speed control,
		/// siren, manual reverse). The buttons' commands reach the car through GameManager, which the game scene holds.
		/// </summary>
		static void GameVehicles(Transform root)
		{
			GameObject input = Make("PlayerInput", root);
			input.AddComponent<PlayerInput>();
			input.AddComponent<SteeringButtonsControll>();
			input.AddComponent<SteeringOptionsManager>();
			input.AddComponent<VehicleSettingsManager>();

			GameObject car = Make("PlayerCar", root);
			car.layer = LayerMask.NameToLayer("Vehicle");
			VehicleModel(car.transform);
			Rigidbody body = car.AddComponent<Rigidbody>();
			body.useGravity = false;
			body.freezeRotation = true;
			body.mass = 1300f;
			// The body's collider two levels down, as in the car's prefab (level triggers look two parents up from it).
			GameObject bodyCollider = Make("Body", Make("Colliders", car.transform).transform);
			bodyCollider.layer = car.layer;
			bodyCollider.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1.4f, 4.2f);
			CarBody(body, bodyCollider.GetComponent<BoxCollider>(), Settings.GameSettings.Instance.levelSettings.VehicleType);
			Drivetrain drivetrain = car.AddComponent<Drivetrain>();
			Axles axles = car.AddComponent<Axles>();
			car.AddComponent<CarDynamics>();
			SoundController sound = car.AddComponent<SoundController>();
			sound.drivetrain = drivetrain;
			sound.CarHornSource = car.AddComponent<AudioSource>();
			sound.CarHornSource.clip = new AudioClip { name = "Horn", length = 1f };
			TouchScreenCarController controller = car.AddComponent<TouchScreenCarController>();
			controller.drivetrain = drivetrain;
			controller.axles = axles;
			Car player = car.AddComponent<Car>();
			player.leftBlinkerLights = new[] { StateText("LeftBlinker", car.transform, "<") };
			player.rightBlinkerLights = new[] { StateText("RightBlinker", car.transform, ">") };
			player.wiperObjects = new[] { StateText("Wipers", car.transform, "WIPERS ON") };
			car.AddComponent<CarSportMode>();
			car.AddComponent<ShowVelocity>().font = Make("Velocity", root).AddComponent<exSpriteFont>();

			GameObject siren = Make("Siren", car.transform);
			siren.AddComponent<Siren>().light = StateText("SirenLight", siren.transform, "SIREN ON");

			GameObject speed = Make("SpeedMeter", root);
			SpeedMeter meter = speed.AddComponent<SpeedMeter>();
			meter.diskArrow = Make("Arrow", speed.transform).transform;
			meter.speedValue = Make("Speed", speed.transform).AddComponent<exSpriteFont>();

			// The touch controls, in front of the car as the game camera sees them.
			GameObject controls = CraftDriveControls(root, "CarControls");

			GearStick stick = TouchButton("GearStick", controls.transform, 5f, -4f).gameObject.AddComponent<GearStick>();
			stick.button = stick.GetComponent<Button>();
			GearIndicator indicator = Make("GearIndicator", controls.transform).AddComponent<GearIndicator>();
			indicator.gearStick = stick;
			indicator.states = new[] { StateText("GearD", indicator.transform, "D"), StateText("GearR", indicator.transform, "R") };

			TouchButton("HornButton", controls.transform, -8f, -2.5f).gameObject.AddComponent<CarHornCommand>();
			TouchButton("LeftBlinkerButton", controls.transform, -6.5f, -2.5f).gameObject.AddComponent<BlinkersCommand>().left = true;
			TouchButton("RightBlinkerButton", controls.transform, -5f, -2.5f).gameObject.AddComponent<BlinkersCommand>().left = false;
			TouchButton("SeatbeltButton", controls.transform, -3.5f, -2.5f).gameObject.AddComponent<SeatbeltCommand>();
			TouchButton("WipersButton", controls.transform, -2f, -2.5f).gameObject.AddComponent<WipersCommand>();
			TouchButton("GearUpButton", controls.transform, -0.5f, -2.5f).gameObject.AddComponent<ChangeGearCommand>().increase = true;
			TouchButton("GearDownButton", controls.transform, 1f, -2.5f).gameObject.AddComponent<ChangeGearCommand>().increase = false;
			TouchButton("SportButton", controls.transform, 2.5f, -2.5f).gameObject.AddComponent<SportCommand>();
			TouchButton("SpeedControlButton", controls.transform, 4f, -2.5f).gameObject.AddComponent<SpeedControlCommand>();
			AddSwitchButton("SirenButton", controls.transform, 5.5f, -2.5f).AddComponent<ToggleSirenCommand>();
			// On: manual reverse (reverse through the gear stick); off: the brake reverses from a standstill.
			AddSwitchButton("GearshiftButton", controls.transform, 7f, -2.5f).AddComponent<GearshiftButtonCommand>().pref = PrefNamesInt.ManualGearBox;
			CarControlGroups(controls.transform);
			CarParts(root, car, drivetrain);
		}

		static GameObject AddSwitchButton(string name, Transform parent, float x, float y)
		{
			GameObject go = Make(name, parent, new Vector3(x, y, 0f));
			go.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 0.1f);
			go.AddComponent<ObserverCollider>();
			go.AddComponent<SwitchButton>();
			return go;
		}

		/// <summary>An object with a text, for a state the car shows (a light, a gear letter).</summary>
		static GameObject StateText(string name, Transform parent, string text)
		{
			GameObject go = Make(name, parent);
			go.AddComponent<exSpriteFont>().text = text;
			go.SetActive(false);
			return go;
		}

		/// <summary>A touch button of the game (collider, touch observer, Button) at x, y of the controls.</summary>
		static Button TouchButton(string name, Transform parent, float x, float y)
		{
			GameObject go = Make(name, parent, new Vector3(x, y, 0f));
			go.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 0.1f);
			go.AddComponent<ObserverCollider>();
			return go.AddComponent<Button>();
		}

		static void AddPedal(string name, Transform parent, float x, string inputName)
		{
			GameObject go = Make(name, parent, new Vector3(x, -4f, 0f));
			go.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 0.1f);
			go.AddComponent<ObserverCollider>();
			go.AddComponent<Pedal>().inputName = inputName;
		}
	}
}
