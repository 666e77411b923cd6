/*
 * Drives the camera rig headlessly. BuildScene assembles a vehicle settings manager, a car with a
 * gravity-free Rigidbody and a box collider, the rig made by invoking the non-public static
 * Start.Scenes.GameCameras through reflection, and a GameManager. It then runs three frames before
 * reading CameraSettingsManager.Instance. Each test moves the car, presses switch buttons, types
 * into GUI fields, or adds triggers and radar objects inside Host.Build. It then advances frames
 * or seconds and checks camera types, positions and enabled flags. Press and On share no state of
 * their own and only reach buttons by their object names.
 */
using System.Collections.Generic;
using System.Reflection;
using ParkingGame.Cameras;
using ParkingGame.Gameplay;
using ParkingGame.VehicleSettings;
using UnityEngine;
using Xunit;
using CameraType = ParkingGame.Cameras.CameraType;

namespace ParkingGame.Tests
{
	/// <summary>
	/// The start's camera rig (Scenes.GameCameras) in a game scene with a GameManager and a vehicle
	/// at the origin facing +z.
	/// </summary>
	public class CamerasTests : HostTest
	{
		GameObject car;
		Rigidbody body;
		CameraSettingsManager manager;

		/// <summary>
		/// Every test must call this first, because car, body and manager are set only here and are
		/// replaced on each call.
		/// </summary>
		void BuildScene()
		{
			Host.Build(() =>
			{
				new GameObject("VehicleSettings").AddComponent<VehicleSettingsManager>();
				car = new GameObject("Car");
				car.layer = LayerMask.NameToLayer("Vehicle");
				body = car.AddComponent<Rigidbody>();
				body.useGravity = false;
				car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4f);
				car.AddComponent<Vehicle>();
				// GameCameras is private, so it is found by name and binding flags. If either
				// stops matching, GetMethod returns null and Invoke throws. Its one argument is a
				// fresh "Level" transform.
				typeof(Start.Scenes).GetMethod("GameCameras", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new GameObject("Level").transform });
				new GameObject("GameManager").AddComponent<GameManager>();
			});
			// The three frames let the new components finish starting up. manager is read only
			// after them.
			Host.RunFrames(3);
			manager = CameraSettingsManager.Instance;
		}

		static void Press(string name)
		{
			// Calls the button's touch-up handler with no touch, then runs one frame so the switch
			// takes effect before the caller asserts. GameObject.Find returns null for a missing
			// or inactive object, so a wrong name throws here.
			GameObject.Find(name).GetComponent<SwitchButton>().HandleColliderTouchUp(null);
			Host.RunFrames(1);
		}

		static bool On(string name)
		{
			return GameObject.Find(name).GetComponent<SwitchButton>().State;
		}

		[Fact]
		public void TheButtonsSwitchBetweenTheOutsideTopAndCabinViews()
		{
			BuildScene();
			Assert.Equal(car.transform, manager.CarCamera.target);
			Assert.Equal(CameraType.Outside, manager.CurrentCamType);
			Assert.True(On("CameraBack"));
			Transform follow = manager.CarCamera.transform;
			Assert.True(follow.position.z < -10f && follow.position.y > 5f, "behind and above the car: " + follow.position);

			Press("CameraTop");
			// The hundred frames give the follow camera time to reach the top position before its
			// angle and height are checked.
			Host.RunFrames(100);
			Assert.Equal(RelativeCameraPosition.Center, manager.CurrentCameraPosition);
			Assert.True(On("CameraTop") && !On("CameraBack"));
			Assert.True(Vector3.Angle(follow.forward, Vector3.down) < 2f, "looks down: " + follow.forward);
			Assert.True(follow.position.y > 15f);

			Press("CameraCabin");
			Assert.Equal(CameraType.Cabin, manager.CurrentCamType);
			Assert.True(manager.CabCamera.enabled);
			Assert.False(follow.GetComponent<Camera>().enabled);
			Assert.Equal(car.transform, GameObject.Find("Cabin Rig").transform.parent);
			Assert.NotNull(GameObject.Find("Mirror Frames"));
			Assert.Equal("View: Cabin", GameObject.Find("CameraView").GetComponent<exSpriteFont>().text);

			Press("CameraBack");
			Assert.Equal(CameraType.Outside, manager.CurrentCamType);
			Assert.False(manager.CabCamera.enabled);
			Assert.True(follow.GetComponent<Camera>().enabled);
			Assert.Null(GameObject.Find("Mirror Frames"));
		}

		[Fact]
		public void TheFarClipFieldSetsTheFarClipPlaneOfTheCameraThatShowsTheWorld()
		{
			BuildScene();
			// The far-clip field is taken to be the GUI field right after the one showing "1000".
			// If no field shows "1000", IndexOf gives -1 and field becomes 0.
			int field = Host.GuiFields.IndexOf("1000") + 1;
			Host.TypeText("800", field);
			Host.RunFrames(2);
			Assert.Equal(800f, manager.CarCamera.GetComponent<Camera>().farClipPlane);
			// Text that is not a number must leave the last valid value, 800, in place.
			Host.TypeText("far", field);
			Host.RunFrames(2);
			Assert.Equal(800f, manager.CarCamera.GetComponent<Camera>().farClipPlane);
		}

		[Fact]
		public void ACameraZoneLimitsTheFollowCameraAndLeavingItRestores()
		{
			BuildScene();
			Vector3 zone = GameObject.Find("CameraZone").transform.position;
			// Only z changes, so the car enters the zone on its centre line. Two frames let the
			// zone's handling run.
			car.transform.position = new Vector3(0f, 0f, zone.z);
			Host.RunFrames(2);
			Assert.True(manager.BlockTopView);
			Assert.Equal(12f, manager.CarCamera.distance);
			Assert.Equal(20f, manager.CarCamera.pitchAngle);
			// While top view is blocked, pressing the top button keeps the camera behind the car
			// and the back button lit.
			Press("CameraTop");
			Assert.Equal(RelativeCameraPosition.Back, manager.CurrentCameraPosition);
			Assert.True(On("CameraBack"));
			Host.RunFrames(150);
			// After 150 frames of easing, the camera must sit at the zone's 12 m distance, within
			// half a metre.
			Assert.InRange(Vector3.Distance(manager.CarCamera.transform.position, car.transform.position), 11.5f, 12.5f);

			car.transform.position = Vector3.zero;
			Host.RunFrames(2);
			Assert.False(manager.BlockTopView);
			Assert.Equal(20f, manager.CarCamera.distance);
			Assert.Equal(30f, manager.CarCamera.pitchAngle);
			Assert.Equal(100f, manager.CarCamera.distanceMax);
		}

		[Fact]
		public void TheActionCameraTakesOverAboveItsSpeedAndGivesBackAfterTheOutTrigger()
		{
			BuildScene();
			// The in-trigger at z 60 carries the spot for the action camera, and the out-trigger
			// at z 90 carries none.
			Host.Build(() =>
			{
				Trigger("Trials_ActionCamInTrigger", 60f, new Vector3(8f, 3f, 60f));
				Trigger("Trials_ActionCamOutTrigger", 90f, null);
			});
			Host.RunFrames(1);
			Camera actionCam = ActionCameraController.Instance.cam;
			Camera follow = manager.CarCamera.GetComponent<Camera>();

			car.transform.position = new Vector3(0f, 0f, 50f);
			body.velocity = new Vector3(0f, 0f, 5f);
			// At 5 units a second from z 50, the car passes the in-trigger within 3 s. The action
			// camera staying off shows that speed decides the takeover.
			Host.RunSeconds(3f);
			Assert.False(actionCam.enabled);

			car.transform.position = new Vector3(0f, 0f, 50f);
			body.velocity = new Vector3(0f, 0f, 20f);
			// At 20 units a second, the car reaches the in-trigger at z 60 after about 0.5 s.
			Host.RunSeconds(0.8f);
			Assert.True(actionCam.enabled);
			Assert.False(follow.enabled);
			Assert.Equal(new Vector3(8f, 3f, 60f), actionCam.transform.position);
			Assert.True(Vector3.Angle(actionCam.transform.forward, car.transform.position - actionCam.transform.position) < 1f);

			// After 0.8 + 1.5 = 2.3 s at 20 units a second, the car is at about z 96, past the
			// out-trigger at 90. The hand-back is checked only 1.2 s later.
			Host.RunSeconds(1.5f);
			Assert.True(car.transform.position.z > 90f);
			Host.RunSeconds(1.2f);
			Assert.False(actionCam.enabled);
			Assert.True(follow.enabled);
		}

		/// <summary>
		/// Builds a 10 by 4 by 2 trigger box centred at x 0 on the given z, with an action-camera
		/// trigger controller whose spawned list starts empty. When camPosition is given, a child
		/// named "Position" marks where the camera should stand.
		/// </summary>
		static void Trigger(string name, float z, Vector3? camPosition)
		{
			GameObject trigger = new GameObject(name);
			trigger.transform.position = new Vector3(0f, 0f, z);
			BoxCollider box = trigger.AddComponent<BoxCollider>();
			box.size = new Vector3(10f, 4f, 2f);
			box.isTrigger = true;
			trigger.AddComponent<ActionCameraTriggerController>().spawnedCameraPositionObjects = new List<GameObject>();
			if (camPosition.HasValue)
			{
				GameObject position = new GameObject("Position");
				position.transform.position = camPosition.Value;
				// worldPositionStays true keeps the world position set above instead of
				// reinterpreting it relative to the trigger.
				position.transform.SetParent(trigger.transform, true);
			}
		}

		[Fact]
		public void TheRadarAndMapPointAtTheVehicleAndTheRadarCameraFollowsIt()
		{
			BuildScene();
			Host.Build(() =>
			{
				GameObject far = new GameObject("Far");
				far.transform.position = new Vector3(300f, 0f, 0f);
				far.AddComponent<MRObjectDetectedOnRadar>().objectType = Radar3DObjectType.TARGET;
			});
			Host.RunFrames(2);
			Transform radar = GameObject.Find("Radar").transform;
			Transform map = GameObject.Find("Map").transform;
			Assert.Equal(3, radar.childCount);
			Assert.Equal(3, map.childCount);

			car.transform.position = new Vector3(30f, 0f, 40f);
			Host.RunFrames(2);
			// The pointers keep the car's x and z but sit at fixed heights: 500 for the radar and
			// 600 for the map. The radar camera sits between them at 550.
			Assert.Equal(new Vector3(30f, 500f, 40f), radar.Find("Pointer Car").position);
			Assert.Equal(new Vector3(30f, 600f, 40f), map.Find("Pointer Car").position);
			Assert.Equal(new Vector3(30f, 550f, 40f), GameObject.Find("Radar Camera").transform.position);
			// From (30, 0, 40), the target at x 300 is about 273 units away. That hides it on the
			// radar but not on the map. At x 250 the distance drops to 50, so it appears on the
			// radar.
			Assert.False(radar.Find("Pointer Far").gameObject.activeSelf);
			Assert.True(map.Find("Pointer Far").gameObject.activeSelf);

			car.transform.position = new Vector3(250f, 0f, 0f);
			Host.RunFrames(2);
			Assert.True(radar.Find("Pointer Far").gameObject.activeSelf);

			// Destroying the target must remove its pointers from both displays, not just hide
			// them.
			Object.Destroy(GameObject.Find("Far"));
			Host.RunFrames(2);
			Assert.Null(radar.Find("Pointer Far"));
			Assert.Null(map.Find("Pointer Far"));
		}
	}
}
