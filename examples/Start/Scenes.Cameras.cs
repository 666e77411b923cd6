using ParkingGame.Cameras;
using UnityEngine;
using CameraType = ParkingGame.Cameras.CameraType;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The game scene's cameras: the follow camera (CarCameras, on the Camera layer with a trigger
		/// so camera zones see it) and the cab camera rig with its mirrors, both run by a
		/// CameraSettingsManager that takes the vehicle GameManager loads as target; switch buttons
		/// CameraBack, CameraTop, CameraFront and CameraCabin above the game camera's view, with the
		/// CameraView text naming the current view; a camera zone 40 units ahead of the start that
		/// brings the follow camera closer and flatter; the action camera; the radar (its range what the
		/// radar camera sees; the RadarStatus readout lists its pointers) and the map with a pointer for
		/// the player's vehicle (when it is built before this); the camera helpers (GameViews).
		/// </summary>
		static void GameCameras(Transform root)
		{
			GameObject rig = Make("Cameras", root);
			CameraSettingsManager manager = rig.AddComponent<CameraSettingsManager>();

			GameObject follow = Make("Follow Camera", rig.transform);
			follow.layer = LayerMask.NameToLayer("Camera");
			follow.AddComponent<UnityEngine.Camera>();
			follow.AddComponent<BoxCollider>().isTrigger = true;
			follow.AddComponent<Rigidbody>().isKinematic = true;
			manager.carCamera = follow.AddComponent<CarCameras>();

			GameObject cabin = Make("Cabin Rig", rig.transform);
			CabinCamera cabinCamera = cabin.AddComponent<CabinCamera>();
			cabinCamera.cabCam = Make("Cab Camera", cabin.transform).transform;
			cabinCamera.cabCam.gameObject.AddComponent<UnityEngine.Camera>();
			cabinCamera.mirrorCameras = new CabinCamera.MirrorCameras();
			cabinCamera.mirrorCameras.leftMirror = Make("Left Mirror", cabin.transform).AddComponent<UnityEngine.Camera>();
			cabinCamera.mirrorCameras.rightMirror = Make("Right Mirror", cabin.transform).AddComponent<UnityEngine.Camera>();
			Make("Mirror Frames", cabin.transform).AddComponent<EnableInCabView>();

			GameObject buttons = Make("CameraButtons", root, new Vector3(0f, 4f, -5f));
			CameraButton(buttons.transform, "CameraBack", -6f, CameraType.Outside, RelativeCameraPosition.Back);
			CameraButton(buttons.transform, "CameraTop", -4.5f, CameraType.Outside, RelativeCameraPosition.Center);
			CameraButton(buttons.transform, "CameraFront", -3f, CameraType.Outside, RelativeCameraPosition.Front);
			CameraButton(buttons.transform, "CameraCabin", -1.5f, CameraType.Cabin, RelativeCameraPosition.Back);
			GameObject view = Make("CameraView", buttons.transform, new Vector3(2f, 0f, 0f));
			view.AddComponent<exSpriteFont>();
			view.AddComponent<Readout>();
			Label label = view.AddComponent<Label>();
			label.Text = "View: Outside Back";
			manager.CameraPositionChanged += (position, type) =>
			{
				string text = type == CameraType.Cabin ? "View: Cabin" : "View: Outside " + (position == RelativeCameraPosition.Center ? "Top" : position.ToString());
				label.Text = text;
				Debug.Log("camera: " + text);
			};
			if (Object.FindObjectOfType<DragObserver>() == null)
			{
				GameObject guiCamera = GameObject.FindWithTag("MainCamera");
				if (guiCamera != null) guiCamera.AddComponent<DragObserver>();
			}

			GameObject zone = Make("CameraZone", root, new Vector3(0f, 1f, 40f));
			zone.AddComponent<BoxCollider>().size = new Vector3(12f, 4f, 10f);
			zone.GetComponent<BoxCollider>().isTrigger = true;
			CameraSettingsCollider limits = zone.AddComponent<CameraSettingsCollider>();
			Readout.Add(buttons.transform, "FollowCamera", () => "Follow distance " + manager.CarCamera.distance.ToString("0.#") + ", pitch " + manager.CarCamera.pitchAngle.ToString("0.#"));
			limits.heightMax = 6f;
			limits.pitchAngleMin = 10f;
			limits.pitchAngleMax = 20f;
			limits.distanceMax = 12f;

			GameObject action = Make("Action Camera", rig.transform, new Vector3(6f, 3f, 60f));
			action.AddComponent<ActionCameraController>().cam = action.AddComponent<UnityEngine.Camera>();

			GameObject radar = Make("Radar", root, new Vector3(0f, 500f, 0f));
			MRRadar radarDisplay = radar.AddComponent<MRRadar>();
			radarDisplay.pointerPrefab = RadarPointer(radar.transform);
			GameObject radarCamera = Make("Radar Camera", root, new Vector3(0f, 550f, 0f));
			radarCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			UnityEngine.Camera radarCam = radarCamera.AddComponent<UnityEngine.Camera>();
			radarCam.orthographic = true;
			radarCam.orthographicSize = 60f;
			radarCamera.AddComponent<SetCameraViewPort>().cam = radarCam;
			radarCamera.AddComponent<MRCameraFollowAfterTarget>();
			radarDisplay.radarCamera = radarCamera.transform;
			GameObject map = Make("Map", root, new Vector3(0f, 600f, 0f));
			map.AddComponent<MRMap>().pointerPrefab = RadarPointer(map.transform);

			Vehicle vehicle = Object.FindObjectOfType<Vehicle>();
			if (vehicle != null)
			{
				MRObjectDetectedOnRadar marker = vehicle.gameObject.AddComponent<MRObjectDetectedOnRadar>();
				marker.objectType = Radar3DObjectType.PLAYER;
				marker.alwaysShowOnRadar = true;
				marker.updateRadarPosition = true;
			}
			radarDisplay.range = radarCam.orthographicSize;
			Readout.Add(root, "RadarStatus", () => RadarStatus(radar.transform));
			GameViews(rig.transform, buttons.transform, follow, cabinCamera.cabCam, vehicle);
		}

		/// <summary>A switch button whose CameraPositionCommand chooses a view.</summary>
		static void CameraButton(Transform parent, string name, float x, CameraType type, RelativeCameraPosition position)
		{
			GameObject button = Make(name, parent, new Vector3(x, 0f, 0f));
			button.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 0.1f);
			button.AddComponent<ObserverCollider>();
			SwitchButton switchButton = button.AddComponent<SwitchButton>();
			CameraPositionCommand command = button.AddComponent<CameraPositionCommand>();
			command.button = switchButton;
			command.cameraType = type;
			command.cameraPosition = position;
		}

		/// <summary>The radar's pointers: the object each points at, its type, and where it shows, if it does.</summary>
		static string RadarStatus(Transform radar)
		{
			System.Collections.Generic.List<string> pointers = new System.Collections.Generic.List<string>();
			foreach (MRRadarPointer pointer in radar.GetComponentsInChildren<MRRadarPointer>(true))
			{
				if (pointer.ObjectPointed == null) continue;
				Vector3 p = pointer.transform.position;
				pointers.Add(pointer.pointerType + " " + pointer.ObjectPointed.name + (pointer.gameObject.activeSelf ? " shown at (" + p.x.ToString("0") + ", " + p.z.ToString("0") + ")" : " hidden"));
			}
			return "Radar: " + string.Join("; ", pointers);
		}

		/// <summary>The inactive pointer the radar and map copy, one renderer per object type.</summary>
		static MRRadarPointer RadarPointer(Transform parent)
		{
			GameObject pointer = Make("Pointer", parent);
			MRRadarPointer radarPointer = pointer.AddComponent<MRRadarPointer>();
			radarPointer.pointerRenderers = new Renderer[4];
			for (int i = 1; i < 4; i++)
			{
				radarPointer.pointerRenderers[i] = Make(((Radar3DObjectType)i).ToString(), pointer.transform).AddComponent<MeshRenderer>();
			}
			pointer.SetActive(false);
			return radarPointer;
		}
	}
}
