/*
 * Drives the game through its start scenes to check the developer tools: the build label, the
 * level unlock, the demo menu, car settings read from a folder, and a set of data helpers. Most
 * tests load the menu through LoadMenu, which registers the start's scenes before loading, or
 * reach the game through LoadGame, which clicks the menu's load button. Some tests change
 * process-wide state (an environment variable, the static SettingsLoader.levelURL, a singleton's
 * static flag) and put it back in a finally block or reset it at the start. Anything read off
 * another thread is polled with RunUntil.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BuildVersionInfo;
using ParkingGame.Gameplay;
using ParkingGame.Scoring;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>The developer tools, the build label, the car-settings text and the data helpers, as the start joins them.</summary>
	public class DevToolsTests : HostTest
	{
		/// <summary>
		/// Scenes must be registered before the menu scene can be loaded by name; one frame lets
		/// the menu's objects wake and draw their GUI.
		/// </summary>
		static void LoadMenu()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(1);
		}

		/// <summary>
		/// Two frames after the click give the game scene time to load and its objects time to
		/// start.
		/// </summary>
		static void LoadGame()
		{
			LoadMenu();
			Host.ClickGui("LOAD game");
			Host.RunFrames(2);
		}

		[Fact]
		public void TheShippedBuildInfoIsADevelopmentBuildSoTheMenuShowsItsLabel()
		{
			// The label is built by ToString over the loaded build info, so this string is also
			// the text later searched for among the drawn GUI texts.
			BuildInfoDefinition info = BuildInfoDataManager.LoadBuildInfo();
			Assert.Equal("DEVELOPMENT 1.0", info.ToString());

			LoadMenu();
			Assert.NotNull(Object.FindObjectOfType<BuildVersionGUI>());
			Assert.Equal(BuildInfoType.DEVELOPMENT, BuildVersion.Instance.BuildInfo.BuildType);
		}

		[Fact]
		public void WithTheConfigsBuildInfoSwitchOnTheBuildLabelIsDrawnOnce()
		{
			// The config is a local XML file named by the PM_CONFIG_URL variable, which the
			// finally block clears so later tests don't read it.
			string file = Path.Combine(Application.persistentDataPath, "served.xml");
			File.WriteAllText(file, "<config><DISPLAY_BUILD_INFO>TRUE</DISPLAY_BUILD_INFO></config>");
			System.Environment.SetEnvironmentVariable("PM_CONFIG_URL", file);
			try
			{
				LoadMenu();
				// Polls until the plugin manager has read the config, then runs one more frame so
				// the label is drawn with the switch already on.
				RunUntil(() => PluginManager.IsPluginManagerReady);
				Host.RunFrames(1);
				Assert.True(PluginManagerUtil.GetRemoteParamBool(RemoteParamName.DISPLAY_BUILD_INFO));
				// Assert.Single checks that exactly one drawn text equals the build label, so a
				// label drawn twice fails.
				Assert.Single(Host.GuiTexts, text => text == BuildInfoDataManager.LoadBuildInfo().ToString());
			}
			finally { System.Environment.SetEnvironmentVariable("PM_CONFIG_URL", null); }
		}

		[Fact]
		public void TheUnlockAllButtonOpensEveryLevel()
		{
			LoadMenu();
			// Before the click the career, normal-difficulty car scores hold at least one locked
			// level; afterwards they hold none.
			Assert.Contains(LevelScoreDataManager.Instance.LoadModeScores(GameMode.Career, GameDifficulty.Normal, VehicleType.Car), s => s.LevelState == LevelState.Locked);
			Host.ClickGui("UNLOCK ALL LEVELS");
			Host.RunFrames(1);
			Assert.DoesNotContain(LevelScoreDataManager.Instance.LoadModeScores(GameMode.Career, GameDifficulty.Normal, VehicleType.Car), s => s.LevelState == LevelState.Locked);
		}

		[Fact]
		public void TheDemoMenuButtonLoadsTheDemoMenu()
		{
			LoadGame();
			// The game scene's GUI offers a Menu button, and the demo menu it loads is recognised
			// by its own UNLOCK ALL LEVELS button.
			Assert.Contains("Menu", Host.GuiButtons);
			Host.ClickGui("Menu");
			Host.RunFrames(2);
			Assert.Equal(Start.Scenes.DemoMenuSceneName, UnitySceneManager.CurrentSceneName);
			Assert.Contains("UNLOCK ALL LEVELS", Host.GuiButtons);
		}

		/// <summary>Runs frames until the condition holds (a WWW request finishes on another thread), at most about two seconds.</summary>
		static void RunUntil(System.Func<bool> done)
		{
			// 400 rounds of one frame plus a 5 ms sleep bound the wait, and the loop stops as soon
			// as the condition holds, so a condition already true costs no frames.
			for (int i = 0; i < 400 && !done(); i++)
			{
				Host.RunFrames(1);
				System.Threading.Thread.Sleep(5);
			}
		}

		[Fact]
		public void CarSettingsTextFetchedFromALocalFolderReachesTheCarsWheels()
		{
			string folder = Path.Combine(Application.persistentDataPath, "carsettings");
			Directory.CreateDirectory(folder);
			// Only one field per axle section is written, and the assertions below check exactly
			// those two values on the car.
			File.WriteAllText(Path.Combine(folder, "PlayerCar.txt"), "[frontAxle]\nbrakeFrictionTorque=2100\n[rearAxle]\nsuspensionRate=30000\n");
			// levelURL is static and outlives the test, so it is saved here and restored in the
			// finally block.
			string before = SettingsLoader.levelURL;
			// Turns the folder into a file URI ending in a slash; PlayerCar.txt is expected to be
			// found under it.
			SettingsLoader.levelURL = new System.Uri(folder + "/").AbsoluteUri;
			try
			{
				// Cleared so the wait below ends only on the message this load writes, not on one
				// left by an earlier test.
				GUIDebugLabel.labelContent = null;
				LoadGame();
				RunUntil(() => GUIDebugLabel.labelContent != null);
				Axles axles = GameObject.Find("PlayerCar").GetComponent<Axles>();
				Assert.Equal(2100f, axles.frontAxle.brakeFrictionTorque);
				Assert.Equal(30000f, axles.rearAxle.suspensionRate);
				// No Setup component is expected on the car after the settings are applied.
				Assert.Null(GameObject.Find("PlayerCar").GetComponent<Setup>());
				Assert.Equal("CAR SETTINGS LOADED", GUIDebugLabel.labelContent);
				// One more frame lets the debug label draw its content, so it then shows up among
				// the GUI texts.
				Host.RunFrames(1);
				Assert.Contains("CAR SETTINGS LOADED", Host.GuiTexts);

				// Given directly, the text applies at once; a missing file reports that the settings were not found.
				SettingsLoader.LoadCar("[frontAxle]\nbrakeFrictionTorque=1800\n", null);
				Assert.Equal(1800f, axles.frontAxle.brakeFrictionTorque);
				// Starts as an empty string because the wait below stops on any non-empty error
				// handed to the callback.
				string error = "";
				SettingsLoader.LoadCarWWW("NoSuchCar", e => error = e);
				RunUntil(() => error != "");
				Assert.Equal("CAR SETTING\nNOT FOUND", error);
			}
			finally { SettingsLoader.levelURL = before; }
		}

		[Fact]
		public void TheGameScenesCarSettingsWindowTellsAMissingFileInSettingsLoadersWords()
		{
			string before = SettingsLoader.levelURL;
			// The nosettings folder is never created, so the car file can't be found under this
			// URL.
			SettingsLoader.levelURL = new System.Uri(Path.Combine(Application.persistentDataPath, "nosettings") + "/").AbsoluteUri;
			try
			{
				GUIDebugLabel.labelContent = null;
				LoadGame();
				// The loading window must exist in the game scene, since it is what reports the
				// result of the car-settings fetch.
				Assert.NotNull(Object.FindObjectOfType<WWWLoadingWindow>());
				RunUntil(() => GUIDebugLabel.labelContent != null);
				Assert.Equal("CAR SETTING\nNOT FOUND", GUIDebugLabel.labelContent);
			}
			finally { SettingsLoader.levelURL = before; }
		}

		/// <summary>
		/// A Grid whose PlaceBoundsObjectsOnGrid places, in bounds 6 by 4, 2-by-2 squares named ItemN in the given slots
		/// of its list (the others left empty), the one in slot hidden inactive; after its first frame.
		/// </summary>
		static Grid SquaresOnGrid(int slots, int[] filled, int hidden = -1)
		{
			// Assigned inside the builder delegate and read after it, so the grid is returned only
			// once the objects exist.
			GameObject gridObject = null;
			Host.Build(() =>
			{
				gridObject = new GameObject("Grid", typeof(Grid));
				PlaceBoundsObjectsOnGrid place = gridObject.AddComponent<PlaceBoundsObjectsOnGrid>();
				// Bounds 6 by 4 centred on the origin hold three 2-by-2 squares per row and two
				// rows, six cells in all.
				place.bounds = new Bounds(Vector3.zero, new Vector3(6f, 4f, 0f));
				place.boundsObjects = new BoundsObject[slots];
				foreach (int i in filled)
				{
					BoundsObject b = new GameObject("Item" + i).AddComponent<BoundsObject>();
					// BoundsRelative with a zero-centred 2-by-2 box gives every item the same
					// square footprint.
					b.boundsMode = BoundsObject.BoundsCalculation.BoundsRelative;
					b.bounds = new Bounds(Vector3.zero, new Vector3(2f, 2f, 0f));
					place.boundsObjects[i] = b;
				}
				// Only a filled slot can be hidden; the index must be one listed in filled.
				if (hidden >= 0) place.boundsObjects[hidden].gameObject.SetActive(false);
			});
			// The grid places its objects during this first frame, so positions and Elements are
			// read after it.
			Host.RunFrames(1);
			return gridObject.GetComponent<Grid>();
		}

		[Fact]
		public void TheGridPlacesActiveBoundsObjectsRowByRowFromTheTopLeft()
		{
			// All four slots are filled and slot 1 is hidden, so three objects take cells while
			// capacity is still the six cells of the bounds.
			Grid grid = SquaresOnGrid(4, new[] { 0, 1, 2, 3 }, 1);
			Assert.Equal(6, grid.GridCapacity);
			Assert.Equal(3, grid.Elements.Count);
			// The first cell's centre is x -2, y 1: the left edge at -3 plus half a square, and
			// the top edge at 2 minus half a square.
			Assert.Equal(new Vector3(-2f, 1f, -0.1f), GameObject.Find("Item0").transform.position);
			// Item1 is inactive and takes no cell, so Item2 moves up into the second cell at x 0
			// and Item3 into the third at x 2.
			Assert.Equal(new Vector3(0f, 1f, -0.1f), GameObject.Find("Item2").transform.position);
			Assert.Equal(new Vector3(2f, 1f, -0.1f), GameObject.Find("Item3").transform.position);
			// The static helper is checked separately, with a 10 by 6 area and 2-by-2 cells.
			Assert.Equal(6, Grid.CalculateGridCapacity(new Vector2(10f, 6f), Vector2.one, new Vector2(2f, 2f)));
		}

		[Fact]
		public void TheGridSkipsAnEmptySlotAndPlacesTheObjectsAfterIt()
		{
			// Slot 1 is left null, so only Item0 and Item2 become elements.
			Assert.Equal(2, SquaresOnGrid(3, new[] { 0, 2 }).Elements.Count);
			// The empty slot uses no cell, so Item2 sits in the second cell rather than the third.
			Assert.Equal(new Vector3(0f, 1f, -0.1f), GameObject.Find("Item2").transform.position);
		}

		[Fact]
		public void BoundsObjectMarginShiftsAndWidensTheBounds()
		{
			BoundsObject b = new GameObject("Sign").AddComponent<BoundsObject>();
			b.transform.position = new Vector3(1f, 0f, 0f);
			b.transform.localScale = new Vector3(0.5f, 1f, 1f);
			b.boundsMode = BoundsObject.BoundsCalculation.BoundsRelative;
			b.bounds = new Bounds(Vector3.zero, new Vector3(2f, 2f, 0f));
			b.margin = new Margin { marginLeft = 2f };
			// With x at 1, half scale and a left margin of 2, the expected centre is x 2 and the
			// size 3 by 2.
			Assert.Equal(new Vector3(2f, 0f, 0f), b.Bounds.center);
			Assert.Equal(new Vector3(3f, 2f, 0f), b.Bounds.size);
			// The expected offset of -1 equals the object's x of 1 minus the bounds' centre x of
			// 2.
			Assert.Equal(new Vector3(-1f, 0f, 0f), b.TransformOffset);
		}

		[Fact]
		public void ExposeLightmapIndexPushesAnEditedFieldToTheRenderer()
		{
			ExposeLightmapIndex expose = null;
			Host.Build(() => expose = new GameObject("Lit", typeof(MeshRenderer)).AddComponent<ExposeLightmapIndex>());
			// The first frame starts the component; the field is edited afterwards, and the next
			// frame must carry it to the renderer.
			Host.RunFrames(1);
			expose.lightmapIndex = 3;
			Host.RunFrames(1);
			Assert.Equal(3, expose.GetComponent<Renderer>().lightmapIndex);
		}

		[Fact]
		public void PMSerializerCarriesAProviderListThroughItsText()
		{
			// Every field is set, including both arrays and both enums, so the round trip shows
			// which of them survive the text form.
			var providers = new List<PMProvider> { new PMProvider { tag = "ads", providerName = "Net", className = "NetAgent", priority = PMProviderPriority.on_start, type = PMProviderType.ad, keys = new[] { "k1", "k2" }, alternativeTag = new[] { "alt" } } };
			List<PMProvider> back = PMSerializer.Deserialize<List<PMProvider>>(PMSerializer.Serialize(providers));
			Assert.Single(back);
			Assert.Equal(new[] { "k1", "k2" }, back[0].keys);
			Assert.Equal(new[] { "alt" }, back[0].alternativeTag);
			Assert.Equal(PMProviderType.ad, back[0].type);
			// Text that is not in the serializer's form gives back an empty list rather than null.
			Assert.Empty(PMSerializer.Deserialize<List<PMProvider>>("SomethingElse\nx,y"));
		}

		[Fact]
		public void PlistReaderGivesTheTopDictionarysPairs()
		{
			// The top dictionary holds a string, a boolean and an array, one of each kind of
			// value.
			Dictionary<string, string> values = PlistSimpleReader.LoadPlist("<?xml version=\"1.0\"?><plist version=\"1.0\"><dict><key>xmlUrl</key><string>file:///cfg</string><key>debug</key><true/><key>list</key><array><string>a</string></array></dict></plist>");
			Assert.Equal("file:///cfg", values["xmlUrl"]);
			// A true element is read as the string "true".
			Assert.Equal("true", values["debug"]);
			// An array has no text value of its own and is read as an empty string.
			Assert.Equal("", values["list"]);
			// A root that is not a plist gives null, not an empty dictionary.
			Assert.Null(PlistSimpleReader.LoadPlist("<other/>"));
		}

		[Fact]
		public void TransformValuesCompareByValueAndSetASerializableTransform()
		{
			var a = new TransformValue(Vector3.up * 10.345f, Quaternion.identity, Vector3.one);
			var b = new TransformValue(Vector3.up * 10.345f, Quaternion.identity, Vector3.one);
			var lookup = new Dictionary<TransformValue, bool> { [a] = true };
			// Two values built from the same position, rotation and scale are equal both by the
			// operator and as dictionary keys.
			Assert.True(a == b && lookup.ContainsKey(b));
			// A default value, with a zero position and scale, is not found under the key built
			// from a different value.
			Assert.False(lookup.ContainsKey(new TransformValue()));

			SerializableTransform t = new GameObject("Saved").AddComponent<SerializableTransform>();
			// Setting TransformValue moves the object's transform, so position and scale read back
			// from the transform itself.
			t.TransformValue = new TransformValue(new Vector3(1f, 2f, 3f), Quaternion.Euler(0f, 90f, 0f), new Vector3(2f, 2f, 2f));
			Assert.Equal(new Vector3(1f, 2f, 3f), t.transform.position);
			Assert.Equal(new Vector3(2f, 2f, 2f), t.transform.localScale);
			Assert.Equal(90f, t.TransformValue.Rotation.y, 3);
		}

		[Fact]
		public void ValueChangeTrackerAnswersTheValueAtATimeAndDropsLaterChanges()
		{
			// The constructor's argument is the value from the start, before any change.
			var tracker = new ValueChangeTracker<int>(1);
			tracker.AddChange(5f, 2);
			tracker.AddChange(8f, 3);
			// Time 3 comes before the first change at 5, so the starting value 1 still holds.
			Assert.Equal(1, tracker.GetValue(3f));
			Assert.Equal(2, tracker.GetValue(5f));
			// Removes the change at 8 but keeps the one at 5, so any later time still reads 2.
			tracker.RemoveToTime(6f);
			Assert.Equal(2, tracker.GetValue(10f));
			// A time before every change drops the starting value too, so the tracker answers the
			// int default 0.
			tracker.RemoveToTime(-1f);
			Assert.Equal(0, tracker.GetValue(10f));
		}

		[Fact]
		public void IOUtilsMakesFoldersUnderTheDataPath()
		{
			IOUtils.CreateDirectoryInDataPath("saves");
			// DataPath ends with a slash, which lets a folder name be appended by plain
			// concatenation as the next line does.
			Assert.EndsWith("/", IOUtils.DataPath);
			Assert.True(Directory.Exists(IOUtils.DataPath + "saves"));
		}

		[Fact]
		public void RoadCachesItsComponentsAndIsFoundAsTheRoad()
		{
			Road road = null;
			// The BoxCollider is added before Road so the component can find a collider when it
			// caches its parts.
			Host.Build(() => road = new GameObject("Road", typeof(BoxCollider)).AddComponent<Road>());
			Host.RunFrames(1);
			Assert.Same(road, Road.Instance);
			Assert.Same(road.GetComponent<Collider>(), road.collider);
			// No Rigidbody was added, so the cached rigidbody stays null.
			Assert.Null(road.rigidbody);
		}

		[Fact]
		public void CoroutineHostRunsACoroutineOnItsOwnObject()
		{
			// The singleton makes its object once per process; forget one an earlier test's host reset destroyed.
			typeof(MonoBehaviourSingleton<CoroutineHost>).GetField("wasInitialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
			int steps = 0;
			// The local iterator counts once, yields a frame, then counts again, so the two frames
			// run below must reach 2.
			IEnumerator Count() { steps++; yield return null; steps++; }
			Assert.NotNull(CoroutineHost.HostCoroutine(Count()));
			// The host object carries the class's name, showing the coroutine runs on the
			// singleton's own object.
			Assert.Equal("CoroutineHost", CoroutineHost.Instance.name);
			Host.RunFrames(2);
			Assert.Equal(2, steps);
		}
	}
}
