/*
 * Tests for the traffic system: route-following cars and the crossing, triggered routes,
 * pedestrians, the GPS path finder, stop signs and per-level route loading. Most build the traffic
 * scene with level1's routes or load the game scene, then advance frames or seconds and check
 * positions, lanes and states. Positions are given relative to Net, the road net's crossing, so
 * the expected GPS points and lengths can be worked out from offsets. A few tests build a tiny
 * lane graph or a sign by hand to check one rule alone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using ParkingGame.Traffic_v2;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	public class TrafficTests : HostTest
	{
		/// <summary>
		/// Builds the start's traffic scene (Scenes.GameTraffic, its prefabs registered) with Career level1's traffic routes,
		/// made from its level file as GameManager.CreateElements makes them, and runs its first frame.
		/// </summary>
		static void BuildTrafficScene()
		{
			// GameTraffic is non-public, so it is called through reflection with a fresh "Level"
			// transform as its only argument.
			Start.Scenes.Register();
			MethodInfo build = typeof(Start.Scenes).GetMethod("GameTraffic", BindingFlags.NonPublic | BindingFlags.Static);
			Host.Build(() =>
			{
				build.Invoke(null, new object[] { new GameObject("Level").transform });
				LevelData level = LevelDataManager.Instance.LoadLevelData(GameMode.Career, "level1");
				// The routes prefab is given level1's first serialized element under the same
				// resource key, which is how the level's routes reach the traffic scene; one frame
				// then runs so they start.
				GameObject routes = Object.Instantiate(Resources.Load<GameObject>("LevelElements/TrafficRoutes"));
				routes.GetComponent<TrafficRouteSerializer>().ElementSerializable = level.Elements["LevelElements/TrafficRoutes"][0];
			});
			Host.RunFrames(1);
		}

		static TrafficLineGroup Lane(string name) => GameObject.Find(name).GetComponent<TrafficLineGroup>();

		/// <summary>Where the start puts the road net's crossing, beside the player's route.</summary>
		static readonly Vector3 Net = Start.Scenes.TrafficNet;

		[Fact]
		public void TrafficCarsFollowTheirRoutesAndOneGivesWayAtTheCrossing()
		{
			BuildTrafficScene();
			List<RouteWrapper> cars = TrafficManager.Instance.cars;
			Assert.Equal(2, cars.Count);
			Vector3 start = cars[0].transform.position;

			TrafficCarBehaviour waiting = null;
			// Steps one frame at a time, up to 400, until either car is held at the crossroad. The
			// other car must then be on the crossing, which is what makes the first one give way.
			for (int i = 0; i < 400 && waiting == null; i++)
			{
				Host.RunFrames(1);
				waiting = cars.Select(c => c.GetComponent<TrafficCarBehaviour>()).FirstOrDefault(c => c.WaitingOnCrossroad);
			}
			Assert.NotNull(waiting);
			TrafficCarBehaviour other = cars.Select(c => c.GetComponent<TrafficCarBehaviour>()).First(c => c != waiting);
			Assert.True(other.OnCrossroad);
			Assert.NotEqual(start, cars[0].transform.position);
			// The waiting car's position is captured and two more frames run; it must not move,
			// and its velocity must read 0.
			Vector3 held = waiting.transform.position;
			Host.RunFrames(2);
			Assert.Equal(held, waiting.transform.position);
			Assert.Equal(0f, waiting.Velocity);

			// After 150 further frames both cars have passed through onto Lane East and off the
			// crossroad, and the crossing holds no cars.
			Host.RunFrames(150);
			TrafficLineGroup east = Lane("Lane East");
			Assert.All(cars, c => Assert.Same(east, c.currentGroup));
			Assert.All(cars, c => Assert.False(c.GetComponent<TrafficCarBehaviour>().OnCrossroad));
			Assert.Empty(Object.FindObjectOfType<TrafficCrossing>().cars);
		}

		[Fact]
		public void ACarOnATriggeredRouteWaitsForItsGroupTrigger()
		{
			BuildTrafficScene();
			RouteWrapper car = TrafficManager.Instance.cars[1];
			// Marking the route as triggered does not affect a car already running, so the car is
			// re-initialized at its route's first point to make it honour the flag.
			TrafficManager.Instance.cars[1].route.Triggered = true;
			car.InitRoute(car.route.groups[0].points[0], car.route.groups[0]);
			Vector3 start = car.transform.position;
			Host.RunFrames(20);
			Assert.Equal(start, car.transform.position);

			// Group 1's trigger releases the waiting car; twenty frames later it has moved from
			// its start.
			TrafficManager.Instance.GroupTriggered(1);
			Host.RunFrames(20);
			Assert.NotEqual(start, car.transform.position);
		}

		[Fact]
		public void APedestrianWalksItsPavementAndTurnsBackAtItsEnd()
		{
			BuildTrafficScene();
			PedestrianBehaviour walker = PedestrianManager.Instance.activePedestrians.Single();
			Assert.True(walker.Initialized);
			// The walker starts within 0.1 of Net + (-20, 0, 8). After 5 s it is more than 6 units
			// further along x, still at z = 8, with the Move animation flag set.
			Assert.True(Vector3.Distance(Net + new Vector3(-20f, 0f, 8f), walker.PedestrianPosition) < 0.1f);
			Host.RunSeconds(5f);
			Assert.True(walker.PedestrianPosition.x > Net.x - 20f + 6f);
			Assert.Equal(8f, walker.PedestrianPosition.z, 3);
			Assert.True(walker.Controller.GetBool("Move"));

			// After 30 s more the walker has reached the pavement's end. Its x then falls over the
			// next 10 frames, showing it has turned back.
			Host.RunSeconds(30f);
			float x = walker.PedestrianPosition.x;
			Host.RunFrames(10);
			Assert.True(walker.PedestrianPosition.x < x);
		}

		[Fact]
		public void TheGpsFindsAPathThroughTheCrossingAndUpdatesItAsThePlayerMoves()
		{
			BuildTrafficScene();
			TrafficGPS gps = TrafficGPS.Instance;
			Assert.Empty(gps.pathPointsPositions);
			// Worked numbers: the path runs from Net - 40 to Net + 40 along x through Net, 9
			// points over 80 m.
			gps.SetTargetPoint(gps.FindClosestTrafficPoints(Net + new Vector3(40f, 0f, 0f), false), Net + new Vector3(40f, 0f, 0f));
			Assert.Equal(9, gps.pathPointsPositions.Count);
			Assert.Contains(Net, gps.pathPointsPositions);
			Assert.Equal(Net + new Vector3(40f, 0f, 0f), gps.pathPointsPositions.Last());
			Assert.Equal(80f, gps.PathLength, 3);

			int changes = 0;
			gps.onPatchChanged += () => changes++;
			// Moving the GPS to 28 units south of Net and waiting just over one update interval
			// gives one path change. The new start is the lane point 30 south, so 30 to Net plus
			// 40 to the target makes 70 m.
			gps.transform.position = Net + new Vector3(0f, 0f, -28f);
			Host.RunSeconds(gps.updateInterval + 0.1f);
			Assert.Equal(1, changes);
			Assert.Equal(Net + new Vector3(0f, 0f, -30f), gps.pathPointsPositions[0]);
			Assert.Equal(70f, gps.PathLength, 3);
			GPSPath ribbon = gps.GetComponent<GPSPath>();
			// The ribbon's first two vertices lie 3 units either side of the first path point
			// along x.
			Assert.Equal(Net + new Vector3(-3f, 0f, -30f), ribbon._vericles[0]);
			Assert.Equal(Net + new Vector3(3f, 0f, -30f), ribbon._vericles[1]);
		}

		[Fact]
		public void TheGpsFindsNoPathToADisabledOrUnreachableLane()
		{
			BuildTrafficScene();
			TrafficGPS gps = TrafficGPS.Instance;
			TrafficLineGroup east = Lane("Lane East");
			TrafficLineGroup west = Lane("Lane West");

			// With Lane East disabled, no path reaches the east target. A closest-point search
			// with the flag set to true then returns West's fifth point.
			east.Disabled = true;
			gps.SetTargetPoint(gps.FindClosestTrafficPoints(Net + new Vector3(40f, 0f, 0f), false), Net + new Vector3(40f, 0f, 0f));
			Assert.Empty(gps.pathPointsPositions);
			Assert.Same(west.points[4], gps.FindClosestTrafficPoints(Net + new Vector3(40f, 0f, 0f), true));

			east.Disabled = false;
			// From the net's east end, West's first point cannot be reached, so the path stays
			// empty.
			gps.transform.position = Net + new Vector3(40f, 0f, 0f);
			gps.SetTargetPoint(west.points[0], west.points[0].cachedGlobalPosition);
			Assert.Empty(gps.pathPointsPositions);
		}

		[Fact]
		public void TheGpsTakesTheShorterOfTwoWays()
		{
			// Builds a bare lane whose points are the given positions with zero direction vectors;
			// lanes are linked below through nextGroups.
			TrafficLineGroup Make(params Vector3[] points)
			{
				TrafficLineGroup g = new GameObject("lane").AddComponent<TrafficLineGroup>();
				g.points.AddRange(points.Select(p => new TrafficPointData(p, Vector3.zero)));
				return g;
			}
			// Worked lengths: the long way goes 50 north, 20 east and 50 south, 120 in all. The
			// short way dips to z = -5 and is about 2 × 11.18 = 22.4, so it is chosen until
			// disabled.
			TrafficLineGroup start = Make(new Vector3(0f, 0f, 0f), new Vector3(10f, 0f, 0f));
			TrafficLineGroup longWay = Make(new Vector3(10f, 0f, 0f), new Vector3(10f, 0f, 50f), new Vector3(30f, 0f, 50f), new Vector3(30f, 0f, 0f));
			TrafficLineGroup shortWay = Make(new Vector3(10f, 0f, 0f), new Vector3(20f, 0f, -5f), new Vector3(30f, 0f, 0f));
			TrafficLineGroup goal = Make(new Vector3(30f, 0f, 0f), new Vector3(40f, 0f, 0f));
			start.nextGroups.Add(new GroupConnection(longWay, ParkingGame.Traffic_v2.Direction.Left));
			start.nextGroups.Add(new GroupConnection(shortWay, ParkingGame.Traffic_v2.Direction.Right));
			longWay.nextGroups.Add(new GroupConnection(goal, ParkingGame.Traffic_v2.Direction.Right));
			shortWay.nextGroups.Add(new GroupConnection(goal, ParkingGame.Traffic_v2.Direction.Left));
			TrafficGPS gps = new GameObject("GPS").AddComponent<TrafficGPS>();
			Host.RunFrames(1);

			gps.SetTargetPoint(goal.points[1], new Vector3(40f, 0f, 0f));
			Assert.Contains(new Vector3(20f, 0f, -5f), gps.pathPointsPositions);
			Assert.DoesNotContain(new Vector3(10f, 0f, 50f), gps.pathPointsPositions);

			shortWay.Disabled = true;
			gps.SetTargetPoint(goal.points[1], new Vector3(40f, 0f, 0f));
			Assert.Contains(new Vector3(10f, 0f, 50f), gps.pathPointsPositions);
		}

		[Fact]
		public void DrivingThroughAStopSignsEndLineWithoutStoppingCostsAComfortPoint()
		{
			new GameObject("Game").AddComponent<GameManager>();
			ComfortPoints comfort = new GameObject("Comfort").AddComponent<ComfortPoints>();
			GameObject signObject = new GameObject("Stop Sign");
			SignStop sign = signObject.AddComponent<SignStop>();
			GameObject endLine = new GameObject("End Line");
			endLine.transform.parent = signObject.transform;
			endLine.transform.position = new Vector3(0f, 0f, 10f);
			endLine.AddComponent<BoxCollider>().isTrigger = true;
			// The end line is a trigger collider parented under the sign, 10 units ahead of the
			// car's start.
			endLine.AddComponent<SignEndLineTrigger>().triggerLayer = 1;
			GameObject car = new GameObject("Car");
			car.AddComponent<BoxCollider>();
			Rigidbody body = car.AddComponent<Rigidbody>();
			Host.RunFrames(1);
			float points = comfort.currentPoints;

			sign.state = Sign.SignState.PlayerInZone;
			// At 10 units per second the car reaches the end line after about 1 s, inside the 1.5
			// s run. Because the sign is in PlayerInZone, not stopped, crossing costs one point
			// and returns the sign to PlayerOutsideZone.
			body.velocity = new Vector3(0f, 0f, 10f);
			Host.RunSeconds(1.5f);
			Assert.Equal(points - 1f, comfort.currentPoints);
			Assert.Equal(Sign.SignState.PlayerOutsideZone, sign.state);

			// The car is moved back, and the sign set to PlayerStoppedInZone, so crossing again
			// leaves the points unchanged.
			car.transform.position = Vector3.zero;
			Host.RunFrames(2);
			sign.state = Sign.SignState.PlayerStoppedInZone;
			Host.RunSeconds(1.5f);
			Assert.Equal(points - 1f, comfort.currentPoints);
			Assert.Equal(Sign.SignState.PlayerOutsideZone, sign.state);
		}

		/// <summary>The start's game scene, its start lights waited out.</summary>
		static void LoadGameAndWaitForTheLights()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.GameSceneName);
			Host.RunFrames(2);
			// The 4.5 s run lets the start lights finish before any driving.
			Host.RunSeconds(4.5f);
		}

		static string Text(string name) => GameObject.Find(name).GetComponent<exSpriteFont>().text;

		[Fact]
		public void InTheStartRunningTheStopSignCostsAComfortPointAndStoppingInItsZoneDoesNot()
		{
			LoadGameAndWaitForTheLights();
			DriveTo(19.5f);
			Assert.Equal(-1f, ComfortPoints.Instance.currentPoints);
			Assert.Equal("-1", Text("Comfort"));
			Assert.Equal(GameState.EndGameScreen, GameManager.Instance.GameState);

			// The host and settings are reset so the second run starts a fresh game, not
			// continuing the ended one.
			Host.Reset();
			ResetSettings();
			LoadGameAndWaitForTheLights();
			DriveTo(9f);
			// Holding Space for ten frames inside the sign's zone puts the sign into
			// PlayerStoppedInZone before the drive on to 19.5.
			Host.SetKey(KeyCode.Space, true);
			Host.RunFrames(10);
			Host.SetKey(KeyCode.Space, false);
			Assert.Equal(Sign.SignState.PlayerStoppedInZone, Object.FindObjectOfType<SignStop>().state);
			float points = ComfortPoints.Instance.currentPoints;
			DriveTo(19.5f);
			Assert.Equal(points, ComfortPoints.Instance.currentPoints);
			Assert.True(points >= 0f);
			Assert.Equal(GameState.EndGameScreen, GameManager.Instance.GameState);
		}

		[Fact]
		public void InTheStartTheTrafficTextsShowTheGpsPathAndACarWaitingAtTheCrossing()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.GameSceneName);
			Host.RunFrames(2);
			// The path runs from the net's point nearest the player's car, at the origin, to the net's east end, tapped on the map.
			Assert.Equal(Vector3.zero, GameManager.Instance.Vehicle.transform.position);
			Start.Program.Tap("MapButton");
			Start.Program.Tap("GPSMap", new Vector2(50f, 0f));
			Assert.Equal("GPS path: 9 points, 80 m, from " + (Net + new Vector3(-40f, 0f, 0f)) + " to " + (Net + new Vector3(40f, 0f, 0f)), Text("GPSStatus"));

			string traffic = null;
			// Steps up to 400 frames and reads the traffic status text on the first frame when any
			// car waits at the crossroad, the moment both phrases should appear.
			for (int i = 0; i < 400 && traffic == null; i++)
			{
				Host.RunFrames(1);
				if (TrafficManager.Instance.cars.Any(c => c.GetComponent<TrafficCarBehaviour>().WaitingOnCrossroad))
				{
					traffic = Text("TrafficStatus");
				}
			}
			Assert.Contains("waiting at the crossing", traffic);
			Assert.Contains("on the crossing", traffic);
		}

		[Fact]
		public void EachLevelLoadStartsTheTrafficRoutesItsFileKeeps()
		{
			// The level name is set before loading so level2's file supplies the routes.
			Settings.GameSettings.Instance.levelSettings.LevelName = "level2";
			LoadGameAndWaitForTheLights();
			// Level2's one route, South into East, waits for its traffic-group trigger; its file disables Lane West.
			RouteWrapper car = TrafficManager.Instance.cars.Single(c => c.gameObject.activeSelf);
			Assert.Same(Lane("Lane South"), car.currentGroup);
			Assert.True(car.waitingForTrigger);
			Assert.True(Lane("Lane West").Disabled);
			// Vertical input held for 100 frames is what releases level2's car from waiting on its
			// trigger.
			Host.SetAxis("Vertical", 1f);
			Host.RunFrames(100);
			Assert.False(car.waitingForTrigger);

			// Level1 (a level load destroys level2's routes) brings its own two, with every lane open; level3 has none.
			Settings.GameSettings.Instance.levelSettings.LevelName = "level1";
			// Reloading replaces the level2 routes, so only level1's two cars are active and Lane
			// West is open again; level3 then leaves no active cars.
			GameManager.Instance.LoadLevel();
			Assert.Equal(2, TrafficManager.Instance.cars.Count(c => c.gameObject.activeSelf));
			Assert.False(Lane("Lane West").Disabled);
			Assert.Same(Lane("Lane West"), TrafficManager.Instance.cars[0].currentGroup);
			Settings.GameSettings.Instance.levelSettings.LevelName = "level3";
			GameManager.Instance.LoadLevel();
			Assert.DoesNotContain(TrafficManager.Instance.cars, c => c.gameObject.activeSelf);
		}
	}
}
