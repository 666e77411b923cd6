/*
 * Exercises the garage in the menu scene: choosing a vehicle, a colour and an upgrade level. Each
 * test checks that the choice survives a restart and reaches the vehicle loaded into a round. The
 * constructor and Dispose both clear GarageConfigDataManager's and GameSettings' static instances
 * through reflection, so choices held in memory don't cross between tests. Restart resets the host
 * and clears those instances again, so the garage and settings are built anew at the reopened
 * menu.
 */
using System.Linq;
using System.Reflection;
using Garage;
using ParkingGame.Gameplay;
using Settings;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	public class GarageTests : HostTest, System.IDisposable
	{
		public GarageTests()
		{
			ForgetProcessState();
			OpenMenu();
		}

		/// <summary>Leaves no garage choice behind for the tests that follow.</summary>
		public void Dispose()
		{
			ForgetProcessState();
		}

		/// <summary>What a new process starts without: the loaded garage config and the level settings.</summary>
		static void ForgetProcessState()
		{
			// Setting the private static instance fields to null drops both objects held in
			// memory.
			typeof(GarageConfigDataManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			typeof(GameSettings).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		static void OpenMenu()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(2);
		}

		/// <summary>Closes the game and starts it again on the same saved data.</summary>
		static void Restart()
		{
			Host.Reset();
			ForgetProcessState();
			OpenMenu();
		}

		static string Status()
		{
			return GameObject.Find("GarageStatus").GetComponent<exSpriteFont>().text;
		}

		[Fact]
		public void ChoosingTheSecondVehicleShowsItAndKeepsItAcrossARestart()
		{
			// The garage opens on the car.
			Assert.Equal("GarageCar", GarageVehiclesList.Instance.CurrentGarageVehicle.name);

			Tap("TruckElement");
			// Thirty frames let the slide list and the shown model settle on the truck.
			Host.RunFrames(30);

			Assert.Equal(VehicleType.Truck, GameSettings.Instance.levelSettings.VehicleType);
			Assert.Equal("GarageTruck", GarageVehiclesList.Instance.CurrentGarageVehicle.name);
			// Only the chosen model is in the scene: GarageCar is gone.
			Assert.Null(GameObject.Find("GarageCar"));
			Assert.StartsWith("Truck", Status());

			Restart();
			Assert.Equal(VehicleType.Truck, GameSettings.Instance.levelSettings.VehicleType);
			Assert.Equal("GarageTruck", GarageVehiclesList.Instance.CurrentGarageVehicle.name);
			// The slide list comes back on the chosen vehicle's element.
			Host.RunFrames(30);
			// The truck is element 1, the second in the list.
			Assert.Equal(1, GameObject.Find("GarageVehicleList").GetComponent<SlideList>().CalculateCurrentElement());
		}

		[Fact]
		public void AChosenColourIsKeptForItsVehicleAcrossARestart()
		{
			Tap("TruckElement");
			Host.RunFrames(30);
			Tap("Color2");
			// Colours are kept per vehicle: the truck keeps 2 while the car shows 0. The status
			// gives the upgrade level over the vehicle's maximum, 3 for the car and 2 for the
			// truck.
			Assert.Equal(2, GarageVehiclesList.Instance.CurrentGarageVehicle.CurrentColorID);

			Tap("CarElement");
			Host.RunFrames(30);
			Assert.Equal("Car, colour 0, upgrade 0/3", Status());

			Restart();
			Tap("TruckElement");
			Host.RunFrames(30);
			Assert.Equal("Truck, colour 2, upgrade 0/2", Status());
		}

		[Fact]
		public void TheChosenColourPaintsTheGarageModelAndTheRoundsCar()
		{
			Tap("Color2");
			Host.RunFrames(2);
			Color chosen = GarageColorsList.Instance.GetColor(2);
			// Entry 2 of the colour list is on the garage model's material, and after LOAD game it
			// is on the round's vehicle too.
			Assert.Equal(chosen, GameObject.Find("GarageCar").GetComponentInChildren<MeshRenderer>().sharedMaterial.color);

			Host.ClickGui("LOAD game");
			Host.RunFrames(3);
			Assert.Equal(chosen, GameManager.Instance.Vehicle.GetComponentInChildren<MeshRenderer>().sharedMaterial.color);
		}

		[Fact]
		public void DraggingAcrossTheTurntableSpinsThePlatformFasterThanIdle()
		{
			Transform platform = GameObject.Find("GaragePlatformParent").transform;
			Quaternion before = platform.rotation;
			Host.RunFrames(10);
			// idle is how far the platform turns by itself over ten frames.
			float idle = Quaternion.Angle(before, platform.rotation);

			Vector2 point = ScreenPoint("GarageTurntable");
			before = platform.rotation;
			Host.Touch(0, point, TouchPhase.Began);
			for (int i = 1; i <= 10; i++)
			{
				// Ten moves of 10 pixels each, one frame apart, drag 100 pixels right across the
				// turntable.
				Host.Touch(0, point + new Vector2(10f * i, 0f), TouchPhase.Moved);
				Host.RunFrames(1);
			}
			float dragged = Quaternion.Angle(before, platform.rotation);
			Host.Touch(0, point + new Vector2(100f, 0f), TouchPhase.Ended);
			Host.RunFrames(1);

			Assert.True(idle > 0f);
			// Over the same ten frames the drag must turn the platform more than three times the
			// idle spin.
			Assert.True(dragged > 3f * idle, "dragged " + dragged + " idle " + idle);
		}

		[Fact]
		public void AnUpgradeRaisesTheLevelUntilTheMaximumAndTheLoadedCarGetsIt()
		{
			// At level 0 the car cannot be downgraded.
			Assert.False(GarageUpgrades.DowngradeVehicle(VehicleType.Car));

			Host.ClickGui("LOAD game");
			Host.RunFrames(3);
			Drivetrain drivetrain = GameManager.Instance.Vehicle.GetComponent<Drivetrain>();
			float basePower = drivetrain.maxPower;

			for (int i = 0; i < 3; i++)
			{
				Host.ClickGui("+");
				Host.RunFrames(2);
			}
			Assert.Equal(3, GarageConfigDataManager.Instance.Config.GetSerializableParameters(VehicleType.Car).upgradeLevel);
			// Three clicks take the car to its top level of 3, each adding 50 to the maxPower of
			// the drivetrain already loaded.
			Assert.Equal(basePower + 3 * 50f, drivetrain.maxPower);
			Assert.Contains("Car: 3/3", Host.GuiTexts);

			// Past the top level the upgrade is refused and the car stays as it is.
			Assert.False(GarageUpgrades.UpgradeVehicle(VehicleType.Car));
			Host.ClickGui("+");
			Host.RunFrames(2);
			Assert.Equal(3, GarageConfigDataManager.Instance.Config.GetSerializableParameters(VehicleType.Car).upgradeLevel);
			Assert.Equal(basePower + 3 * 50f, drivetrain.maxPower);

			Host.ClickGui("-");
			Host.RunFrames(2);
			// One click down removes a level and 50 power with it.
			Assert.Equal(basePower + 2 * 50f, drivetrain.maxPower);
		}
	}
}
