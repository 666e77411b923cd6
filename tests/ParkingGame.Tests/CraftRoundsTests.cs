using ParkingGame.Gameplay;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>The crafts' rounds on the level's way, and the spaceship's brake after a turn.</summary>
	public class CraftRoundsTests : HostTest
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
			DriveTo(20f);
			Assert.True(ParkingGame.Waypoints.WaypointManager.Instance.VisitedAll);
			Assert.Equal(1, ParkingGame.Pickups.Coins.PickupCoinManager.Instance.CurrentlyCollectedCoinsCount);
			Assert.Equal(GameResult.Finished, GameManager.Instance.GameResult);
		}

		[Fact]
		public void TheSpaceshipsBrakePushesAgainstItsNoseAfterATurn()
		{
			Vehicle ship = LoadCraft(VehicleType.Spaceship);
			Rigidbody body = ship.GetComponent<Rigidbody>();
			Host.SetAxis("Vertical", 1f);
			Host.RunFrames(50);
			// Turned right, then steered back until it no longer spins.
			Host.SetAxis("Horizontal", 1f);
			Host.RunFrames(40);
			Host.SetAxis("Horizontal", -1f);
			Host.RunFrames(40);
			Host.SetAxis("Horizontal", 0f);
			Host.SetAxis("Vertical", 0f);
			Host.RunFrames(1);
			Assert.True(ship.transform.eulerAngles.y > 30f && ship.transform.eulerAngles.y < 45f);

			Vector3 before = body.velocity;
			Host.SetAxis("Vertical", -1f);
			Host.RunFrames(50);
			Assert.True(Vector3.Angle(body.velocity - before, -ship.transform.forward) < 5f);
			Assert.True(body.velocity.magnitude < before.magnitude - 3f);
		}
	}
}
