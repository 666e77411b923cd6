/*
 * Loads the game scene with a chosen vehicle kind and drives it with simulated axes, touches,
 * drags and GUI clicks. The tests cover boat and spaceship rounds, the spaceship's braking, the
 * airplane's take-off, wing animation, smog and plain stick, a return to the menu, and tilt
 * steering. LoadCraft stores the vehicle type in the level settings before loading, so the scene
 * builds that kind. It returns GameManager's vehicle after two frames.
 */
using ParkingGame.Gameplay;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>The crafts' rounds on the level's way, the spaceship's brake after a turn and the airplane's stick and effects.</summary>
	public class CraftControlsTests : HostTest
	{
		static Vehicle LoadCraft(VehicleType type)
		{
			Start.Scenes.Register();
			Settings.GameSettings.Instance.levelSettings.VehicleType = type;
			Host.LoadScene(UnitySceneManager.GameSceneName);
			Host.RunFrames(2);
			return GameManager.Instance.Vehicle;
		}

		[Theory]
		[InlineData(VehicleType.Boat)]
		[InlineData(VehicleType.Spaceship)]
		public void TheCraftTakesTheWaypointsAndTheCoinAndFinishesInTheParkingPlace(VehicleType type)
		{
			LoadCraft(type);
			// The coin count is read before driving, so the check below is relative and ignores
			// whatever the count was at load.
			int coins = ParkingGame.Pickups.Coins.PickupCoinManager.Instance.CurrentlyCollectedCoinsCount;
			DriveTo(20f);
			Assert.True(ParkingGame.Waypoints.WaypointManager.Instance.VisitedAll);
			Assert.Equal(coins + 1, ParkingGame.Pickups.Coins.PickupCoinManager.Instance.CurrentlyCollectedCoinsCount);
			Assert.Equal(GameResult.Finished, GameManager.Instance.GameResult);
		}

		[Fact]
		public void TheSpaceshipsBrakePushesAgainstItsNoseAfterATurn()
		{
			Vehicle ship = LoadCraft(VehicleType.Spaceship);
			Rigidbody body = ship.GetComponent<Rigidbody>();
			Host.SetAxis("Vertical", 1f);
			Host.RunFrames(50);
			// Turned right, then let go until it no longer spins.
			Host.SetAxis("Horizontal", 1f);
			Host.RunFrames(40);
			Host.SetAxis("Horizontal", 0f);
			Host.SetAxis("Vertical", 0f);
			Host.RunFrames(150);
			// Angular velocity under 0.01 shows the spin has died away. A yaw between 20 and 60
			// degrees confirms a real right turn before braking.
			Assert.True(body.angularVelocity.magnitude < 0.01f);
			Assert.InRange(ship.transform.eulerAngles.y, 20f, 60f);

			Vector3 before = body.velocity;
			Host.SetAxis("Vertical", -1f);
			Host.RunFrames(50);
			// The change that braking adds must point within 5 degrees of the ship's backward
			// axis, not against its old travel direction. It must also remove more than 3 units of
			// speed.
			Assert.True(Vector3.Angle(body.velocity - before, -ship.transform.forward) < 5f);
			Assert.True(body.velocity.magnitude < before.magnitude - 3f);
		}

		[Fact]
		public void TheStickDraggedAtSpeedLiftsTheAirplaneOffTheRunwayAndItStopsPitchingOnRelease()
		{
			FlightSimulator plane = (FlightSimulator)LoadCraft(VehicleType.Airplane);
			Rigidbody body = plane.GetComponent<Rigidbody>();
			Host.SetAxis("Vertical", 1f);
			Host.RunFrames(250);
			Assert.True(plane.planeIsOnLand);
			// The drag comes only after 250 frames at full throttle, while the plane is still on
			// the runway, so lift-off rests on the speed built up.
			Start.Program.Drag("Joystick", 0f, -60f, 40);
			Host.RunFrames(100);
			Assert.False(plane.planeIsOnLand);
			Assert.True(body.velocity.y > 5f);
			// Angular velocity under 0.05 a hundred frames after the drag shows pitching stops
			// once the stick is let go.
			Assert.True(body.angularVelocity.magnitude < 0.05f);
		}

		[Fact]
		public void TheAirplanesWingsAndEngineSmogFollowItsThrottleAndSpeed()
		{
			Vehicle plane = LoadCraft(VehicleType.Airplane);
			Animation wings = GameObject.Find("Model").GetComponent<Animation>();
			ParticleSystem smog = GameObject.Find("Smog").GetComponent<ParticleSystem>();
			Host.RunFrames(5);
			Assert.True(wings.IsPlaying("wing"));
			// The wings idle at half speed. Full throttle later brings them to 1.2, compared to
			// two decimals.
			Assert.Equal(0.5f, wings["wing"].speed);
			Assert.False(smog.isPlaying);

			Host.SetAxis("Vertical", 1f);
			Host.RunFrames(100);
			Assert.True(GameObject.Find("StartEngine").GetComponent<ParticleSystem>().isPlaying);
			Assert.True(smog.isPlaying);
			// The smog's start speed must lie in the 0.2 band just below the plane's velocity.
			Assert.InRange(smog.startSpeed, plane.Velocity - 0.2f, plane.Velocity);
			Assert.Equal(1.2f, wings["wing"].speed, 2);
		}

		[Fact]
		public void ThePlainStickFeedsPitchWhileHeld()
		{
			LoadCraft(VehicleType.Airplane);
			Host.Touch(1, ScreenPoint("SimpleJoystick"), TouchPhase.Began);
			Host.RunFrames(2);
			Host.Touch(1, ScreenPoint("SimpleJoystick", Vector3.up * 2f), TouchPhase.Moved);
			Host.RunFrames(30);
			Assert.True(PlayerInput.Instance.CyclicUpDown > 0.5f);
			Assert.True(FlightManager.Instance.joystickIsInUse);
			Host.Touch(1, ScreenPoint("SimpleJoystick", Vector3.up * 2f), TouchPhase.Ended);
			Host.RunFrames(2);
			Assert.Equal(0f, PlayerInput.Instance.CyclicUpDown);
			Assert.False(FlightManager.Instance.joystickIsInUse);
		}

		[Fact]
		public void LeavingAnAirplaneRoundForTheMenuPrintsNoError()
		{
			LoadCraft(VehicleType.Airplane);
			Host.RunFrames(60);
			// Console output is captured while leaving for the menu and restored in finally even
			// if the click throws. Any printed text containing "Exception" then fails the test.
			System.IO.StringWriter printed = new System.IO.StringWriter();
			System.IO.TextWriter console = System.Console.Out;
			System.Console.SetOut(printed);
			try
			{
				Host.ClickGui("LOAD menu");
				Host.RunFrames(2);
			}
			finally
			{
				System.Console.SetOut(console);
			}
			Assert.Equal(UnitySceneManager.MenuSceneName, UnitySceneManager.CurrentSceneName);
			Assert.DoesNotContain("Exception", printed.ToString());
		}

		[Fact]
		public void TiltChosenInTheOptionsLiftsTheAirplaneByTheDevicesTilt()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(2);
			Tap("OptionsButton");
			// Frames run between menu taps so each transition finishes before the next button is
			// tapped.
			Host.RunFrames(20);
			Tap("SteeringTypeTilt");
			Tap("BackButton");
			Host.RunFrames(20);
			Tap("AirplaneButton");
			Host.RunFrames(30);
			Tap("level1");
			Host.RunFrames(60);
			FlightSimulator plane = (FlightSimulator)GameManager.Instance.Vehicle;
			Host.SetAxis("Vertical", 1f);
			Host.RunFrames(250);
			// Only the device acceleration changes here, with no stick input, so lifting off must
			// come from tilt steering.
			Host.SetAcceleration(new Vector3(0f, -0.2f, -1f));
			Host.RunFrames(60);
			Assert.False(plane.planeIsOnLand);
		}
	}
}
