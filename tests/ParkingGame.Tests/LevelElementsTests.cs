/*
 * Loads levels into the game scene by mode and level name, runs 230 frames past the start lights,
 * and checks that each level file's elements are built with their components at their places and
 * react to the car. Driving uses the Vertical and Horizontal axes for fixed frame counts, so the
 * asserts depend on where the car has got to in those frames. Element<T> returns the first level
 * element carrying a T, inactive children included, so tests reach a component without knowing its
 * element's name.
 */
using System.Linq;
using CyroRex;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using ParkingGame.Levels.Mines;
using ParkingGame.Pickups.Coins;
using ParkingGame.Scoring;
using ParkingGame.Story;
using ParkingGame.Traffic_v2;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>The level files' elements, built from the prefabs the start registers per Resources path, in the start's game scene.</summary>
	public class LevelElementsTests : HostTest
	{
		static GameManager LoadLevel(string level, GameMode mode = GameMode.Career)
		{
			// The mode and level name are set before the load so that the scene builds that level.
			Settings.GameSettings.Instance.levelSettings.GameMode = mode;
			Settings.GameSettings.Instance.levelSettings.LevelName = level;
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.GameSceneName);
			// Past the start lights.
			Host.RunFrames(230);
			return GameManager.Instance;
		}

		/// <summary>Throttle (and steering) for a number of frames.</summary>
		static void Drive(int frames, float steer = 0f)
		{
			Host.SetAxis("Vertical", 1f);
			Host.SetAxis("Horizontal", steer);
			Host.RunFrames(frames);
			// Only the steering is reset; the throttle is still at 1 when Drive returns.
			Host.SetAxis("Horizontal", 0f);
		}

		static T Element<T>() where T : Component
		{
			// First throws when no element carries a T.
			return LevelElementManager.Instance.Elements.Select(e => e.GetComponentInChildren<T>(true)).First(c => c != null);
		}

		[Fact]
		public void ALevelFilesElementsComeFromTheirPrefabsWithTheirComponentsAtTheirPlaces()
		{
			LoadLevel("level1");
			// Sorting by x puts the cone at -2.5 first.
			Obstacle[] cones = Object.FindObjectsOfType<Obstacle>().OrderBy(o => o.transform.position.x).ToArray();
			Assert.Equal(2, cones.Length);
			Assert.Equal(new Vector3(-2.5f, 0f, 20f), cones[0].transform.position);
			Assert.Equal("LevelElements/Cone", cones[0].elementPath);
			Assert.NotNull(cones[1].GetComponent<BoxCollider>());
			ParkingGame.Waypoints.LabeledWaypoint[] waypoints = Object.FindObjectsOfType<ParkingGame.Waypoints.LabeledWaypoint>().OrderBy(w => w.index).ToArray();
			// Sorted by index, the waypoints carry their labels in file order.
			Assert.Equal(new[] { "Msg 1", "Msg 2" }, waypoints.Select(w => w.font.text));
			// The prefab is one asset, outside the scene: it never wakes and is not found there.
			GameObject asset = Resources.Load<GameObject>("LevelElements/Cone");
			Assert.Same(asset, Resources.Load("LevelElements/Cone"));
			Assert.Null(asset.GetComponent<Obstacle>().Colliders);
			Assert.DoesNotContain(asset, Object.FindObjectsOfType<GameObject>());

			// Another level, its own elements.
			Settings.GameSettings.Instance.levelSettings.LevelName = "level3";
			// LoadLevel on the running GameManager swaps in level3's elements without a scene
			// load: three obstacles, a bridge trigger and no persistent coin.
			GameManager.Instance.LoadLevel();
			Host.RunFrames(1);
			Assert.Equal(3, Object.FindObjectsOfType<Obstacle>().Length);
			Assert.NotNull(Object.FindObjectOfType<BridgeTrigger>());
			Assert.Null(Object.FindObjectOfType<PersistentCoin>());
		}

		[Fact]
		public void ACrashIntoAConeCostsItsPenaltyAndOffersTheRewind()
		{
			GameManager game = LoadLevel("level1");
			bool offered = false;
			// offered ORs every state change, so a later false does not clear it.
			GameStateRecorder.Instance.RewindOnDemandStateChanged += state => offered |= state;
			Drive(25, 0.6f);
			Drive(25, -0.6f);
			// A short weave then a straight run takes the car into a cone.
			Drive(80);

			// That one cone hit adds 5 seconds of penalty.
			Assert.Equal(5f, game.PenaltyTime);
			Assert.True(offered);
		}

		[Fact]
		public void ALevelsSignTrafficTriggerMineGateAndFallingConeReactToTheCar()
		{
			GameManager game = LoadLevel("level2");
			// A hundred frames straight ahead take the car through the sign, the traffic trigger,
			// the mine and the gate.
			Drive(100);
			// A comfort point for driving through the no-entry sign, one for not stopping at the road's stop sign.
			Assert.Equal(-2f, ComfortPoints.Instance.currentPoints);
			Assert.True(Element<TrafficGroupTrigger>().wasVisited);
			Assert.False(Element<Mine>().CanApplyForce);
			Assert.True(GameObject.Find("GateBar").GetComponent<Animation>().IsPlaying("open"));
			// The sign's board has turned as the camera, which looks down on the car.
			Assert.InRange(Vector3.Angle(GameObject.Find("Board").transform.forward, ParkingGame.Cameras.CameraSettingsManager.Instance.CarCamera.transform.forward), 0f, 20f);

			Drive(40, 0.5f);
			// After the turn one falling cone is animating, and the penalty stands at 5 seconds.
			Assert.Contains(Object.FindObjectsOfType<AnimatedObstacle>(), cone => cone.GetComponent<Animation>().isPlaying);
			Assert.Equal(5f, game.PenaltyTime);
			// The barrier's pieces stand where the level file put them.
			Assert.Equal(new Vector3(0f, 1.5f, 0f), Element<ObstacleWithChild>().childTransforms[2].localPosition);
		}

		[Fact]
		public void ALevelsCraneLowersTheActionCameraComesOnAndFireworksPlayAtTheParkingPlace()
		{
			LoadLevel("level3");
			Animation crane = GameObject.Find("DzwigAnim").GetComponent<Animation>();
			// The crane plays idle until the car has driven 90 frames, then plays down.
			Assert.True(crane.IsPlaying("idle"));
			Drive(90);
			Assert.True(crane.IsPlaying("down"));

			// Over the action camera's trigger fast enough, then left into the parking place.
			Drive(9);
			Host.SetAxis("Vertical", 0f);
			Host.SetAxis("Horizontal", -1f);
			// 72 frames of full steering with no throttle bring the car into the place.
			Host.RunFrames(72);
			Assert.True(ActionCameraController.Instance.cam.enabled);
			Assert.True(Element<FireworksTrigger>().fireworksAnim1.isPlaying);
			// The fireworks root stands at local (0, 5, 0).
			Assert.Equal(new Vector3(0f, 5f, 0f), Element<FireworksTrigger>().rootAnim.localPosition);
		}

		[Fact]
		public void FireworksPlayAgainWhenTheCarComesBackIntoTheParkingPlace()
		{
			LoadLevel("level3");
			FireworksTrigger fireworks = Element<FireworksTrigger>();
			Transform car = GameManager.Instance.Vehicle.transform;
			Vector3 start = car.position;
			// Putting the car straight onto the trigger's position fires it within two frames.
			// Leaving and coming back fires it again after the manual Stop.
			car.position = fireworks.transform.position;
			Host.RunFrames(2);
			Assert.True(fireworks.fireworksAnim1.isPlaying);

			fireworks.fireworksAnim1.Stop();
			car.position = start;
			Host.RunFrames(2);
			car.position = fireworks.transform.position;
			Host.RunFrames(2);
			Assert.True(fireworks.fireworksAnim1.isPlaying);
		}

		[Fact]
		public void ATutorialTriggerPausesWithItsWindowUntilItIsClosed()
		{
			GameManager game = LoadLevel("level1", GameMode.Sandbox);
			// The buoy waypoint's visual shows (its materials are set up) and the waypoint's start goes on to its label.
			Assert.Equal("Msg 1", Object.FindObjectOfType<ParticleWaypointVisualBuoy>().GetComponentInParent<ParkingGame.Waypoints.LabeledWaypoint>().font.text);
			// Forty frames ahead reach the tutorial trigger, which opens Tutorial_0 and pauses the
			// game.
			Drive(40);
			Assert.Equal("Tutorial_0", MenuManager.Instance.CurrentMenu.name);
			Assert.True(game.IsPaused);

			Tap("TutorialCloseButton");
			// Two hundred frames after the window closes, the game runs again.
			Host.RunFrames(200);
			Assert.False(game.IsPaused);
		}

		[Fact]
		public void AStoryLevelOpensItsMissionThenPlaysItsDialogsWhichCanBeSkipped()
		{
			GameManager game = LoadLevel("level2", GameMode.Sandbox);
			// The story level opens MissionDescription with the game paused. Closing it resumes
			// play and starts the Boss's first line.
			Assert.Equal("MissionDescription", MenuManager.Instance.CurrentMenu.name);
			Assert.True(game.IsPaused);

			Tap("MissionCloseButton");
			Assert.False(game.IsPaused);
			Assert.Equal("Boss", GameObject.Find("StoryName").GetComponent<exSpriteFont>().text);
			Assert.Equal("The client waits at the east lot.", GameObject.Find("StoryLine").GetComponent<exSpriteFont>().text);
			Tap("StorySkipButton");
			Assert.False(StoryManager.Instance.IsDialogPlaying);

			game.StartGame();
			// Starting and then finishing the round plays the closing line.
			game.EndGame(GameResult.Finished);
			Assert.Equal("Well parked. See you tomorrow.", GameObject.Find("StoryLine").GetComponent<exSpriteFont>().text);
		}

		[Fact]
		public void ATakenCoinStaysTakenAtTheGamesNextStart()
		{
			LoadLevel("level1");
			// Eighty-five frames ahead take the car over level1's persistent coin.
			Drive(85);
			Assert.True(Element<PersistentCoin>().PickedUp);

			string data = Application.persistentDataPath;
			Host.Reset();
			// Only the data folder is carried across the host reset, so the pick-up saved there is
			// what the next load reads.
			Application.persistentDataPath = data;
			ResetSettings();
			LoadLevel("level1");
			Assert.True(Element<PersistentCoin>().PickedUp);
		}

		[Fact]
		public void TheGhostTriggerAndTheGhostElementComeFromTheLevelFileWhichSaysWhetherToRecord()
		{
			LoadLevel("level2");
			// In level2 the ghost trigger stands at z 3, and its ghost element records rather than
			// loading a ghost from Resources.
			Assert.Equal(new Vector3(0f, 0f, 3f), Element<GhostTrigger>().transform.position);
			GhostLevelElement ghost = Element<GhostLevelElement>();
			Assert.Equal("LevelElements/GhostLevelElement", ghost.elementPath);
			Assert.True(ghost.recordGhostData);
			Assert.False(ghost.loadGhostFileFromResources);

			LoadLevel("level1");
			// Recording is switched off before the drive, so finishing level1 leaves no ghost file
			// named after mode, level and vehicle.
			Element<GhostLevelElement>().recordGhostData = false;
			DriveTo(19.5f);
			Assert.Equal(GameResult.Finished, GameManager.Instance.GameResult);
			Assert.False(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "ghost_Career_level1_Car.bin")));
		}
	}
}
