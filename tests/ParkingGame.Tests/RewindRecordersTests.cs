using System.IO;
using System.Linq;
using CyroRex;
using ParkingGame.Gameplay;
using ParkingGame.Traffic_v2;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>What the rewind takes back besides the car (the comfort points, the traffic cars, the pedestrians), the crash that offers it, and the ghost kept per level.</summary>
	public class RewindRecordersTests : HostTest
	{
		static void LoadGame(string level = null)
		{
			Settings.GameSettings.Instance.levelSettings.LevelName = level;
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.GameSceneName);
			Host.RunFrames(2);
			// The round's start countdown.
			Host.RunSeconds(4.5f);
		}

		static Vector3[] TrafficPlaces()
		{
			return TrafficManager.Instance.cars.Select(c => c.transform.position).ToArray();
		}

		static PedestrianBehaviour Pedestrian()
		{
			return PedestrianManager.Instance.GetComponentInChildren<PedestrianBehaviour>(true);
		}

		[Fact]
		public void ARewindTakesBackTheComfortPointsTheTrafficAndThePedestrians()
		{
			LoadGame();
			GameStateRecorder recorder = GameStateRecorder.Instance;
			Host.SetAxis("Vertical", 1f);
			Host.RunFrames(30);
			float time = recorder.recordingEndTime;
			Vector3[] traffic = TrafficPlaces();
			Vector3 walker = Pedestrian().transform.position;
			// On through the stop sign without stopping: a comfort point is lost.
			Host.RunFrames(70);
			Assert.Equal(-1f, ComfortPoints.Instance.currentPoints);
			Assert.True(Vector3.Distance(walker, Pedestrian().transform.position) > 1f);

			Tap("RewindButton");
			recorder.SetTime(time);
			Assert.Equal(0f, ComfortPoints.Instance.currentPoints);
			Vector3[] rewound = TrafficPlaces();
			Assert.Equal(2, rewound.Length);
			for (int i = 0; i < rewound.Length; i++)
				Assert.True(Vector3.Distance(traffic[i], rewound[i]) < 0.2f, traffic[i] + " vs " + rewound[i]);
			Assert.True(Vector3.Distance(walker, Pedestrian().transform.position) < 0.2f);

			// Played on from there, the sign costs the point once more, not twice.
			recorder.StopRewind(GameStateRecorder.StopRewindMethod.ContinueFromSetTime);
			Host.RunFrames(100);
			Assert.Equal(-1f, ComfortPoints.Instance.currentPoints);
			Host.SetAxis("Vertical", 0f);
		}

		[Fact]
		public void ATrafficCarRewoundOverItsLaneChangeGoesOnAlongItsRoute()
		{
			LoadGame();
			GameStateRecorder recorder = GameStateRecorder.Instance;
			Host.SetAxis("Vertical", 1f);
			Host.RunFrames(10);
			Host.SetAxis("Vertical", 0f);
			// Car 1 drives lane East to its end, where its route starts again on lane West.
			RouteWrapper car = TrafficManager.Instance.cars[0];
			float time = recorder.recordingEndTime;
			float x = car.transform.position.x;
			TrafficPointData point = car.GetCurrentPoint();
			Assert.Equal("Lane East", car.currentGroup.name);
			Host.RunFrames(250);
			Assert.Equal("Lane West", car.currentGroup.name);

			Tap("RewindButton");
			recorder.SetTime(time);
			recorder.StopRewind(GameStateRecorder.StopRewindMethod.ContinueFromSetTime);
			Assert.Same(point, car.GetCurrentPoint());
			Host.RunFrames(20);
			Assert.True(car.transform.position.x > x + 3f);
		}

		[Fact]
		public void KnockingDownAPedestrianOffersTheRewindThatStandsItUpAgain()
		{
			LoadGame();
			GameStateRecorder recorder = GameStateRecorder.Instance;
			bool offered = false;
			recorder.RewindOnDemandStateChanged += state => offered = state;
			// Out of the route to the right, along the pavement.
			Host.SetAxis("Vertical", 1f);
			Host.RunFrames(30);
			Host.SetKey(KeyCode.RightArrow, true);
			Host.RunFrames(75);
			Host.SetKey(KeyCode.RightArrow, false);
			for (int i = 0; i < 200 && !Pedestrian().Crashed; i++)
				Host.RunFrames(1);
			Host.SetAxis("Vertical", 0f);
			Assert.True(Pedestrian().Crashed);
			Assert.True(offered);

			Host.RunFrames(30);
			Tap("RewindOnDemandButton");
			Assert.Equal(GameStateRecorder.RecorderState.Rewinding, recorder.State);
			recorder.SetTime(recorder.recordingEndTime - 2f);
			Assert.False(Pedestrian().Crashed);
			// The panel slides in before its play button is tapped.
			Host.RunFrames(30);
			Tap("RewindPlayButton");
			Assert.Equal(GameStateRecorder.RecorderState.Idle, recorder.State);
			Host.RunFrames(10);
			Assert.True(Pedestrian().Velocity > 0f);
		}

		[Fact]
		public void AGhostPlaysOnlyInTheLevelItWasDrivenIn()
		{
			LoadGame("level1");
			DriveTo(19.5f);
			Assert.Equal(GameResult.Finished, GameManager.Instance.GameResult);
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "ghost_Career_level1_Car.bin")));

			foreach (string level in new[] { "level2", "level1" })
			{
				LoadGame(level);
				Host.SetAxis("Vertical", 1f);
				Host.RunFrames(60);
				Host.SetAxis("Vertical", 0f);
				Assert.Equal(level == "level1", GhostManager.Instance.ghostBody.gameObject.activeSelf);
			}
		}
	}
}
