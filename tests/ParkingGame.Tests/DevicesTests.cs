/*
 * Checks how the menu and game adapt to the device: shaders swapped per performance class or
 * listed device model, a lighter menu for small screens and slow classes, sound and music volumes,
 * the screen-change event and config-driven developer overlays. Each test loads the menu through
 * LoadMenu, which registers the start's scenes and runs two frames. Static state that would leak
 * between tests is reset through reflection (initialization flags, a config singleton, the
 * scene-loaded event), and the device model, screen size, console output and listener volume are
 * put back in finally blocks.
 */
using System.IO;
using System.Reflection;
using ParkingGame.Gameplay;
using Performance;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>Quality per device, the sound cues and the developer tools, as the start joins them.</summary>
	public class DevicesTests : HostTest
	{
		static void LoadMenu()
		{
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(2);
		}

		static Material SceneryMaterial()
		{
			// The menu's QualityScenery object is where the class-dependent shader shows.
			return GameObject.Find("QualityScenery").GetComponent<Renderer>().sharedMaterial;
		}

		[Fact]
		public void TheFirstMenuAfterAStartSwapsTheShadersForTheSavedClass()
		{
			// As a fresh application: the game's data not loaded yet, and no earlier test's scenery listening for loads.
			typeof(ApplicationInitialization).GetProperty("IsInitialized").SetValue(null, false);
			typeof(ParkingGame.GameConfiguration.GameConfigDataManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			typeof(UnitySceneManager).GetField("LoadSceneFinished", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			// The saved class is read from PlayerPrefs on this fresh start, so the first menu
			// should open with the Slow shader.
			PlayerPrefs.SetInt("DevicePerformanceClass", (int)DevicePerformanceClass.Slow);
			LoadMenu();
			Assert.Equal("Mobile/Diffuse", SceneryMaterial().shader.name);
			// Changing the class swaps the shader on the same material, so a new class is seen
			// without reloading the menu.
			DevicePerformance.Instance.SetPerformanceClass(DevicePerformanceClass.Medium_Fast);
			Assert.Equal("Legacy Shaders/Diffuse", SceneryMaterial().shader.name);
			// Fast is set last so the class this test changed does not carry into later tests.
			DevicePerformance.Instance.SetPerformanceClass(DevicePerformanceClass.Fast);
		}

		[Fact]
		public void AListedDevicesShaderWinsOverItsClassShader()
		{
			// The props wake in a menu, with no level's GameManager, so they wait for the next menu load as the scenery does.
			LoadMenu();
			Host.SetDeviceModel(iOSDeviceType.iPhone4.ToString());
			GameObject props = new GameObject("DeviceProps");
			try
			{
				// Deactivated before its components are added, so they wake only once fully
				// configured, when the object is activated below.
				props.SetActive(false);
				// Kept across the next load, since that load is what triggers the shader change.
				Object.DontDestroyOnLoad(props);
				Material material = new Material(Shader.Find("Unlit/Texture"));
				props.AddComponent<MeshRenderer>().sharedMaterial = material;
				// Every class maps to the same shader, so ending with Mobile/Diffuse can come only
				// from the device-model entry.
				Shader classShader = Shader.Find("Legacy Shaders/Diffuse");
				props.AddComponent<ChangeShadersOnTargetPerformance>().shaderQualityChange = new[]
				{
					new ChangeShadersOnTargetPerformance.ShaderQualityCahnge
					{
						baseShader = Shader.Find("Unlit/Texture"),
						shaderQualityPair = new[]
						{
							new ChangeShadersOnTargetPerformance.ShaderQualityPair { devicePerformance = DevicePerformanceClass.Slow, changeToShader = classShader },
							new ChangeShadersOnTargetPerformance.ShaderQualityPair { devicePerformance = DevicePerformanceClass.Medium_Fast, changeToShader = classShader },
							new ChangeShadersOnTargetPerformance.ShaderQualityPair { devicePerformance = DevicePerformanceClass.Fast, changeToShader = classShader }
						},
						shaderDeviceTypePair = new[] { new ChangeShadersOnTargetPerformance.ShaderDeviceTypePair { deviceType = iOSDeviceType.iPhone4, changeToShader = Shader.Find("Mobile/Diffuse") } }
					}
				};
				props.SetActive(true);
				LoadMenu();
				Assert.Equal("Mobile/Diffuse", material.shader.name);
			}
			finally
			{
				// The device model is process-wide, so it goes back to PC even when an assertion
				// fails.
				Object.Destroy(props);
				Host.SetDeviceModel("PC");
			}
		}

		[Fact]
		public void AMenusSceneryIsLeftAloneByClassChangesOnceTheMenuIsGone()
		{
			// No earlier test's scenery listening for loads.
			typeof(UnitySceneManager).GetField("LoadSceneFinished", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			LoadMenu();
			// Kept after the next load replaces the menu, to check that the old material no longer
			// follows class changes.
			Material gone = SceneryMaterial();
			DevicePerformance.Instance.SetPerformanceClass(DevicePerformanceClass.Slow);
			LoadMenu();
			DevicePerformance.Instance.SetPerformanceClass(DevicePerformanceClass.Fast);
			// The new menu's scenery follows the change to Fast, while the first menu's material
			// keeps the Slow shader it had when that menu was replaced.
			Assert.Equal("Standard", SceneryMaterial().shader.name);
			Assert.Equal("Mobile/Diffuse", gone.shader.name);
		}

		[Fact]
		public void AButtonsCuePlaysAtTheSoundVolume()
		{
			LoadMenu();
			AudioManager.Instance.ChangeVolume(PrefNames.Sound, 0.2f);
			// Sound cues are written to the console, so console output is captured for the
			// assertions and restored afterwards.
			StringWriter output = new StringWriter();
			TextWriter previous = System.Console.Out;
			System.Console.SetOut(output);
			try
			{
				Touch("VolumeUpButton", TouchPhase.Began);
				AudioListener.volume = 0.5f;
				AudioManager.Instance.Play(Sound.Fail);
			}
			finally
			{
				System.Console.SetOut(previous);
				AudioListener.volume = 1f;
			}
			// The button's cue plays at the sound setting as it was before the press stepped it
			// up.
			Assert.Contains("sound: Button at volume 0.2", output.ToString());
			// The press stepped the bar up a fifth, to 0.6, heard at half under the listener.
			Assert.Contains("sound: Fail at volume 0.3", output.ToString());
		}

		[Fact]
		public void ASmallScreenAndAListedDeviceGetTheLighterMenu()
		{
			// 800 by 480 counts as a small screen; together with iPhone4 as a listed model it
			// should give the lighter menu.
			Host.SetScreen(800, 480);
			Host.SetDeviceModel(iOSDeviceType.iPhone4.ToString());
			try
			{
				LoadMenu();
				Assert.Equal(new Vector3(1.6f, 1.6f, 1f), GameObject.Find("OptionsButton").transform.localScale);
				Assert.Equal(3.5f, GameObject.Find("Currency").transform.position.y, 3);
				Assert.NotNull(GameObject.Find("SDScreenLabel"));
				Assert.Null(GameObject.Find("HDScreenLabel"));
				// The decoration stays on the listed device, without its animation.
				Assert.Null(GameObject.Find("MenuSparkles").GetComponent<Animation>());
				Assert.Equal(CameraClearFlags.Color, GameObject.Find("Menu Camera").GetComponent<Camera>().clearFlags);
				Material backdrop = GameObject.Find("Backdrop").GetComponent<Renderer>().sharedMaterial;
				Assert.Equal("Backdrop_low", backdrop.mainTexture.name);
				// The low backdrop material is also expected in render queue 3000.
				Assert.Equal(3000, backdrop.renderQueue);
			}
			finally
			{
				// Screen size and device model are shared by every test, so both are reset even
				// when an assertion fails.
				Host.SetScreen(1280, 720);
				Host.SetDeviceModel("PC");
			}
		}

		[Fact]
		public void ASlowClassDropsTheDecorationAndTheSkyboxUntilAFasterClassBringsThemBack()
		{
			LoadMenu();
			GameObject sparkles = GameObject.Find("MenuSparkles");
			Camera camera = GameObject.Find("Menu Camera").GetComponent<Camera>();
			// At a fresh menu the camera clears to the skybox and the decoration is animated, with
			// the HD backdrop.
			Assert.Equal(CameraClearFlags.Skybox, camera.clearFlags);
			Assert.NotNull(sparkles.GetComponent<Animation>());
			Assert.Equal("Backdrop_hd", GameObject.Find("Backdrop").GetComponent<Renderer>().sharedMaterial.mainTexture.name);

			DevicePerformance.Instance.SetPerformanceClass(DevicePerformanceClass.Slow);
			// Slow deactivates the decoration object rather than removing it, so Fast can turn it
			// back on.
			Assert.False(sparkles.activeSelf);
			Assert.Equal(CameraClearFlags.Color, camera.clearFlags);
			DevicePerformance.Instance.SetPerformanceClass(DevicePerformanceClass.Fast);
			Assert.True(sparkles.activeSelf);
			Assert.Equal(CameraClearFlags.Skybox, camera.clearFlags);
		}

		[Fact]
		public void TurningTheScreenIsTold()
		{
			int changes = 0;
			System.Action count = () => changes++;
			// The static event is subscribed before the menu loads and removed in finally so later
			// tests don't count into this closure.
			ScreenChangeHandler.ScreenSizeChanged += count;
			try
			{
				LoadMenu();
				Host.SetScreen(720, 1280);
				// Two frames let the size change be noticed; exactly one event is expected for the
				// turn from 1280 by 720 to 720 by 1280.
				Host.RunFrames(2);
			}
			finally
			{
				ScreenChangeHandler.ScreenSizeChanged -= count;
				Host.SetScreen(1280, 720);
			}
			Assert.Equal(1, changes);
		}

		[Fact]
		public void TheMemoryCounterShowsWhenTheConfigSwitchesItOn()
		{
			string file = Path.Combine(Application.persistentDataPath, "counter.xml");
			// The config switches the counter on and gives its position; the counter shows the
			// device's system memory in MB.
			File.WriteAllText(file, "<config><PM_MEM_COUNTER_SHOW>TRUE</PM_MEM_COUNTER_SHOW><PM_MEM_COUNTER_POS>BRIGHT</PM_MEM_COUNTER_POS></config>");
			System.Environment.SetEnvironmentVariable("PM_CONFIG_URL", file);
			try
			{
				LoadMenu();
				Host.RunFrames(2);
				Assert.Contains("RAM: " + SystemInfo.systemMemorySize + " MB", Host.GuiTexts);
			}
			finally { System.Environment.SetEnvironmentVariable("PM_CONFIG_URL", null); }
		}

		[Fact]
		public void SavedMusicOffHoldsFromTheStartInTheMenuAndTheGame()
		{
			// Saved before the menu loads, so the music volume must already read 0 from the start
			// and still read 0 once the game scene is in.
			PlayerPrefs.SetFloat(PrefNames.Music.ToString(), 0f);
			LoadMenu();
			Assert.Equal(0f, AudioManager.Instance.musicSource.volume);
			Host.ClickGui("LOAD game");
			Host.RunFrames(1);
			Assert.Equal(0f, AudioManager.Instance.musicSource.volume);
		}

		[Fact]
		public void TheMenusSetShaderButtonAppliesTheClassAgainAndTheAdditiveMenuPutsTheGameOverIt()
		{
			LoadMenu();
			int changes = 0;
			DevicePerformance.Instance.PerformanceClassChanged += () => changes++;
			// Pressing the button raises PerformanceClassChanged once, even though the class
			// itself stays the same.
			Host.ClickGui("SET SHADER");
			Host.RunFrames(1);
			Assert.Equal(1, changes);

			// The additive menu's button ends in the game scene with a GameManager and keeps the
			// Menus object beside it.
			Host.ClickGui("LOAD " + Start.Scenes.MenuAdditiveSceneName);
			Host.RunFrames(3);
			Assert.Equal(UnitySceneManager.GameSceneName, UnitySceneManager.CurrentSceneName);
			Assert.NotNull(GameManager.Instance);
			Assert.NotNull(GameObject.Find("Menus"));
		}

		[Fact]
		public void TheGamesFieldsTakeTypedTextAndTheEnablerShowsTheLightmapDebug()
		{
			LoadMenu();
			Host.ClickGui("LOAD game");
			Host.RunFrames(3);
			// Types into the field that follows the one showing "1"; the time scale should then
			// read 0.5.
			Host.TypeText("0.5", Host.GuiFields.IndexOf("1") + 1);
			Host.RunFrames(2);
			Assert.Equal(0.5f, Time.timeScale);

			Host.ClickGui("Time Scale");
			Host.RunFrames(1);
			Host.ClickGui("Level Settings");
			Host.RunFrames(2);
			// The target field is the one right after the field showing the current scenery name.
			Host.TypeText("Harbour", Host.GuiFields.IndexOf(Settings.GameSettings.Instance.levelSettings.SceneryName) + 1);
			Host.RunFrames(2);
			Assert.Equal("Harbour", Settings.GameSettings.Instance.levelSettings.SceneryName);
			// Time scale still reads 0.5 after the Time Scale panel is toggled and the scenery
			// name is edited.
			Assert.Equal(0.5f, Time.timeScale);

			Host.ClickGui("Lightmap Debug");
			Host.RunFrames(2);
			// The lightmap debug text starts with an index and an offset whose x reflects the 0.5
			// entered earlier.
			Assert.StartsWith("0\noffset:\nx=0.5", GameObject.Find("LightmapInfo").GetComponent<exSpriteFont>().text);
		}
	}
}
