/*
 * Loads the game or menu scene through the Host base, simulates keys, axes, taps and touches, and
 * then runs frames. The tests then check the car's position, speed, gear and button state, as well
 * as displayed values and upgrade effects. LoadGame is the common entry: it returns the scene's
 * Car once the start lights let it drive. The tests read shared state through GameManager.Instance
 * and PlayerInput.Instance.
 */
using System.Linq;
using ParkingGame.Gameplay;
using ParkingGame.VehicleModifications;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>The player's car in the start's game scene: driving, gears, the car buttons, its displays and upgrades.</summary>
	public class VehiclesTests : HostTest
	{
		/// <summary>
		/// If CanDrive never turns true, the loop gives up after 300 frames and the car is returned
		/// anyway, so later assertions fail instead.
		/// </summary>
		static Car LoadGame()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.GameSceneName);
			Host.RunFrames(2);
			Car car = Object.FindObjectOfType<Car>();
			// The round's start lights hold the car until they turn green.
			for (int i = 0; i < 300 && !car.CanDrive; i++) Host.RunFrame();
			return car;
		}

		[Fact]
		public void ArrowKeysDriveTheCarForwardAndSteerIt()
		{
			Car car = LoadGame();
			Assert.Same(car, GameManager.Instance.Vehicle);
			Vector3 start = car.transform.position;

			Host.SetKey(KeyCode.UpArrow, true);
			Host.RunFrames(100);
			// Forward is +z. After 100 frames the car must be over 5 units ahead and within 0.01
			// in x, so it drove straight.
			Assert.True(car.transform.position.z - start.z > 5f);
			Assert.True(Mathf.Abs(car.transform.position.x - start.x) < 0.01f);
			Assert.True(car.Velocity > 5f);

			Host.SetKey(KeyCode.LeftArrow, true);
			Host.RunFrames(50);
			// Steering left moves the car toward −x.
			Assert.True(car.transform.position.x - start.x < -1f);
			Host.SetKey(KeyCode.LeftArrow, false);
			Host.SetKey(KeyCode.UpArrow, false);

			// The brake stops the car and (in manual reverse) does not drive it backwards.
			car.ManualReverse = true;
			Host.SetKey(KeyCode.DownArrow, true);
			Host.RunFrames(150);
			Assert.Equal(0f, car.Velocity);
		}

		[Fact]
		public void TheTruckChosenInTheGarageDrivesForwardAndBack()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunSeconds(0.5f);
			Tap("TruckElement");
			Tap("level1");
			// The vehicle is read 230 frames after tapping level1, so the test uses the truck
			// placed by the new level.
			Host.RunFrames(230);
			Vehicle truck = GameManager.Instance.Vehicle;
			float z = truck.transform.position.z;
			Host.SetAxis("Vertical", 1f);
			Host.RunFrames(100);
			Assert.True(truck.transform.position.z > z + 1f);
			z = truck.transform.position.z;
			// A negative Vertical axis must carry the truck back more than 1 unit from where it
			// was after driving forward.
			Host.SetAxis("Vertical", -1f);
			Host.RunFrames(200);
			Assert.True(truck.transform.position.z < z - 1f);
		}

		[Fact]
		public void HeldTouchControlsFeedPlayerInput()
		{
			Car car = LoadGame();
			Touch("SteerLeftButton", TouchPhase.Began);
			// No frame is run between the touch and the check, so PlayerInput must change as soon
			// as the touch phase arrives.
			Assert.Equal(-1f, PlayerInput.Instance.Steer);
			Touch("SteerLeftButton", TouchPhase.Ended);
			Assert.Equal(0f, PlayerInput.Instance.Steer);

			Touch("ThrottlePedal", TouchPhase.Began);
			Assert.Equal(1f, PlayerInput.Instance.Throttle);
			Host.RunFrames(50);
			Touch("ThrottlePedal", TouchPhase.Ended);
			Assert.Equal(0f, PlayerInput.Instance.Throttle);
			// The speed check confirms that touch throttle reaches the CarController, not just
			// PlayerInput.
			Assert.True(car.GetComponent<CarController>().speed > 2f);
		}

		[Fact]
		public void TheGearStickReversesTheCarAndAutoReverseUsesTheBrake()
		{
			Car car = LoadGame();
			car.ManualReverse = true;
			GearStick stick = Object.FindObjectOfType<GearStick>();
			Tap("GearStick");
			// One tap puts the stick in state 1, shows the GearR object and engages reverse.
			Assert.Equal(1, stick.State);
			Assert.NotNull(GameObject.Find("GearR"));
			Assert.Equal(Drivetrain.ReverseGear, car.Drivetrain.gear);

			float z = car.transform.position.z;
			Host.SetKey(KeyCode.UpArrow, true);
			Host.RunFrames(100);
			Host.SetKey(KeyCode.UpArrow, false);
			// In reverse, the up arrow drives the car more than 3 units toward −z.
			Assert.True(car.transform.position.z < z - 3f);

			// Back to drive, stop; then with manual reverse off the brake reverses from a standstill.
			Tap("GearStick");
			Assert.True(car.Drivetrain.gear >= Drivetrain.FirstGear);
			// Space is held for 200 frames so the next check starts from a stop.
			Host.SetKey(KeyCode.Space, true);
			Host.RunFrames(200);
			Host.SetKey(KeyCode.Space, false);
			PlayerInput.Instance.ManualReverse = false;
			Assert.True(car.Drivetrain.autoReverse);
			z = car.transform.position.z;
			Host.SetKey(KeyCode.DownArrow, true);
			Host.RunFrames(100);
			// With manual reverse off, holding the down arrow from standstill shifts into reverse
			// and backs the car up more than 3 units.
			Assert.Equal(Drivetrain.ReverseGear, car.Drivetrain.gear);
			Assert.True(car.transform.position.z < z - 3f);
		}

		[Fact]
		public void TheGearButtonsShiftOneGearAtATime()
		{
			Car car = LoadGame();
			int gear = car.Drivetrain.gear;
			Tap("GearDownButton");
			Assert.Equal(gear - 1, car.Drivetrain.gear);
			Tap("GearUpButton");
			Assert.Equal(gear, car.Drivetrain.gear);
		}

		[Fact]
		public void TheCarButtonsChangeTheCarsState()
		{
			Car car = LoadGame();
			Tap("HornButton");
			Assert.True(car.SoundController.CarHornSource.isPlaying);

			Tap("LeftBlinkerButton");
			Assert.True(car.LeftBlinkers);
			Tap("RightBlinkerButton");
			// Turning on the right blinker switches the left one off, and a second tap turns the
			// right one off.
			Assert.False(car.LeftBlinkers);
			Assert.True(car.RightBlinkers);
			Tap("RightBlinkerButton");
			Assert.False(car.RightBlinkers);

			Tap("SeatbeltButton");
			Assert.True(car.Seatbelts);
			Tap("SeatbeltButton");
			// A second seatbelt tap leaves the belt fastened.
			Assert.True(car.Seatbelts);

			Tap("WipersButton");
			Assert.True(car.Wipers);
			Assert.NotNull(GameObject.Find("Wipers"));
			Tap("WipersButton");
			Assert.False(car.Wipers);

			Tap("SirenButton");
			Assert.NotNull(GameObject.Find("SirenLight"));

			float power = car.Drivetrain.maxPower;
			Tap("SportButton");
			// Sport mode doubles maxPower, and a second tap restores it; both compare to 3
			// decimals.
			Assert.Equal(power * 2f, car.Drivetrain.maxPower, 3);
			Tap("SportButton");
			Assert.Equal(power, car.Drivetrain.maxPower, 3);
		}

		[Fact]
		public void SpeedControlHoldsTheSpeedAndTheMeterShowsIt()
		{
			Car car = LoadGame();
			Host.SetKey(KeyCode.UpArrow, true);
			Host.RunFrames(60);
			Host.SetKey(KeyCode.UpArrow, false);
			Tap("SpeedControlButton");
			float held = car.Velocity;
			Host.RunFrames(200);
			// The speed held after 60 frames of throttle must stay within 1 over the next 200
			// frames.
			Assert.True(Mathf.Abs(car.Velocity - held) < 1f);
			int shown = int.Parse(GameObject.Find("Speed").GetComponent<exSpriteFont>().text.Split('\n')[0]);
			// The meter's first line is read as km/h, which is m/s × 3.6 within ±2. For example, a
			// held speed of 10 gives 36, so 34 to 38 passes.
			Assert.InRange(shown, (int)(held * 3.6f) - 2, (int)(held * 3.6f) + 2);

			Host.SetKey(KeyCode.DownArrow, true);
			Host.RunFrames(5);
			// Five frames of braking are enough to switch speed control off.
			Assert.False(car.CarController.SpeedControl);
		}

		[Fact]
		public void UpgradesAndSteeringSensitivityApplyToTheCar()
		{
			Car car = LoadGame();
			float power = car.Drivetrain.maxPower;
			float brake = car.GetComponent<Axles>().frontAxle.brakeFrictionTorque;
			float steerTime = car.CarController.steerTime;

			UnityCarUpgrades upgrades = new UnityCarUpgrades();
			upgrades.SpeedUpgrade.Level = 2;
			upgrades.BrakesUpgrade.Level = 1;
			upgrades.ApplyUpgrades(car);
			Assert.Equal(5, upgrades.Upgrades.Count);
			// Speed level 2 adds 100 to maxPower in total, for example 200 becoming 300. Brakes
			// level 1 adds 300 to the front axle's brake torque.
			Assert.Equal(power + 100f, car.Drivetrain.maxPower, 3);
			Assert.Equal(brake + 300f, car.GetComponent<Axles>().frontAxle.brakeFrictionTorque, 3);

			PlayerInput.Instance.SteeringSensitivity = 1.5f;
			// The sensitivity scales steerTime directly: 1.5 multiplies it by 1.5, compared to 4
			// decimals.
			Assert.Equal(steerTime * 1.5f, car.CarController.steerTime, 4);
		}
	}
}
