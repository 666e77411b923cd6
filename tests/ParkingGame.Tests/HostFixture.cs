using System.IO;
using UnityEngine;
using Xunit;

// The game and the engine stand-in keep static state (objects, time, prefs): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ParkingGame.Tests
{
	/// <summary>A fresh host for each test: no objects, time at zero, prefs in a new folder.</summary>
	public abstract class HostTest
	{
		protected HostTest()
		{
			Host.Reset();
			string data = Path.Combine(Path.GetTempPath(), "ParkingGameTests", System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			Application.persistentDataPath = data;
			ResetSettings();
		}

		/// <summary>
		/// The player's choices and the garage config the game keeps once read live for the whole run; each test starts
		/// with them at their defaults, the garage read again from its data folder as at a start.
		/// </summary>
		protected static void ResetSettings()
		{
			Settings.GameSettings.Instance.levelSettings = new Settings.LevelSelection();
			Settings.GameSettings.Instance.loadedLevelSettings = new Settings.LevelSelection();
			Settings.GameSettings.Instance.vehicleColors.Clear();
			typeof(Garage.GarageConfigDataManager).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		}

		/// <summary>Where the named object is on the screen, as the start's `tap` finds it.</summary>
		protected static Vector2 ScreenPoint(string name, Vector3 offset = default(Vector3))
		{
			return Start.Program.ScreenPoint(GameObject.Find(name).transform.position + offset);
		}

		/// <summary>Touches the named object and runs two frames, the touch held (Began) or let go (Ended).</summary>
		protected static void Touch(string name, TouchPhase phase)
		{
			Host.Touch(0, ScreenPoint(name), phase);
			Host.RunFrames(2);
		}

		/// <summary>Drives the game's vehicle forward with the Vertical axis (throttle, then brake near the end) to stop at z.</summary>
		protected static void DriveTo(float z)
		{
			Vehicle vehicle = ParkingGame.Gameplay.GameManager.Instance.Vehicle;
			for (int i = 0; i < 2000; i++)
			{
				float remaining = z - vehicle.transform.position.z;
				if (remaining <= 0.2f && vehicle.Velocity < 0.05f)
				{
					break;
				}
				float wanted = Mathf.Clamp(remaining, 0f, 6f);
				Host.SetAxis("Vertical", vehicle.Velocity < wanted ? 1f : (vehicle.Velocity > 0.05f ? -1f : 0f));
				Host.RunFrames(1);
			}
			Host.SetAxis("Vertical", 0f);
			Host.RunFrames(5);
		}

		/// <summary>Taps the named object as the start's `tap` does.</summary>
		protected static void Tap(string name)
		{
			Start.Program.Tap(name);
		}
	}
}
