using System;
using System.Collections.Generic;
using ParkingGame.Gameplay;
using ParkingGame.VehicleSettings;
using UnityEngine;

namespace ParkingGame.Cameras
{
	/// <summary>
	/// Owns the view: the follow camera (CarCamera) outside the vehicle at one of the relative
	/// positions, or the cab camera. The switch buttons of the scene's CameraPositionCommands choose
	/// the view; only the chosen view's camera is enabled and its button is on. The follow camera
	/// takes the current vehicle as its target and its outside settings (CarCameraSettings) for
	/// each position. While BlockTopView is set the top (Center) view cannot be chosen.
	/// </summary>
	public class CameraSettingsManager : MonoBehaviour
	{
		private static CameraSettingsManager instance;

		public static CameraSettingsManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<CameraSettingsManager>();
				}
				return instance;
			}
		}

		/// <summary>
		/// Raised on every view change with the new position and camera type.
		/// </summary>
		public event Action<RelativeCameraPosition, CameraType> CameraPositionChanged;

		public CarCameras carCamera;

		private Camera cabCamera;

		private CameraTypes currentView = new CameraTypes(RelativeCameraPosition.Back, CameraType.Outside);

		private List<CameraPositionCommand> commands = new List<CameraPositionCommand>();

		public CarCameras CarCamera
		{
			get { return carCamera; }
		}

		public Camera CabCamera
		{
			get { return cabCamera; }
		}

		public bool BlockTopView { get; set; }

		public RelativeCameraPosition CurrentCameraPosition
		{
			get { return currentView.Position; }
		}

		public CameraType CurrentCamType
		{
			get { return currentView.Type; }
		}

		private void Awake()
		{
			instance = this;
			if (GameManager.Instance == null)
				GameManager.InstanceInit += HandleInstanceInit;
			else HandleInstanceInit();
		}

		private void Start()
		{
			foreach (CameraPositionCommand command in FindObjectsOfType<CameraPositionCommand>())
			{
				commands.Add(command);
				command.button.StateChange += HandleButtonStateChange;
			}
			if (GameManager.Instance != null && GameManager.Instance.Vehicle != null)
			{
				HandleVehicleLoaded();
			}
			else
			{
				SwitchTo(currentView);
			}
		}

		private void OnDestroy()
		{
			GameManager.InstanceInit -= HandleInstanceInit;
			if (GameManager.Instance != null)
			{
				GameManager.Instance.VehicleLoaded -= HandleVehicleLoaded;
			}
			foreach (CameraPositionCommand command in commands)
			{
				if (command != null && command.button != null)
				{
					command.button.StateChange -= HandleButtonStateChange;
				}
			}
			if (instance == this)
			{
				instance = null;
			}
		}

		private void HandleInstanceInit()
		{
			GameManager.InstanceInit -= HandleInstanceInit;
			GameManager.Instance.VehicleLoaded += HandleVehicleLoaded;
		}

		/// <summary>
		/// The follow camera turns to the new vehicle with its distance limits, and the current view
		/// is applied again with the vehicle's settings.
		/// </summary>
		private void HandleVehicleLoaded()
		{
			CarCameraSettings settings = VehicleCameraSettings;
			if (carCamera != null)
			{
				carCamera.target = GameManager.Instance.Vehicle.transform;
				if (settings != null)
				{
					carCamera.distanceMin = settings.OutsideMinDistance;
					carCamera.distanceMax = settings.OutsideMaxDistance;
				}
			}
			SwitchTo(currentView);
		}

		public void RegisterCabinCam(Camera cam)
		{
			cabCamera = cam;
			cabCamera.enabled = CurrentCamType == CameraType.Cabin;
		}

		public void SetOutsideCameraPosition(RelativeCameraPosition position)
		{
			SwitchTo(new CameraTypes(position, CameraType.Outside));
		}

		/// <summary>
		/// A button turned on chooses its command's view; a button turned off is put back on when it
		/// shows the current view.
		/// </summary>
		private void HandleButtonStateChange(bool state, SwitchButton button)
		{
			CameraPositionCommand command = commands.Find(c => c.button == button);
			if (state)
			{
				SwitchTo(new CameraTypes(command.cameraPosition, command.cameraType));
			}
			UpdateButtons();
		}

		/// <summary>
		/// The top view while blocked, and the cabin without a cab camera, are refused.
		/// </summary>
		private void SwitchTo(CameraTypes view)
		{
			if (view.Type == CameraType.Outside && view.Position == RelativeCameraPosition.Center && BlockTopView)
			{
				return;
			}
			if (view.Type == CameraType.Cabin && cabCamera == null)
			{
				return;
			}
			currentView = view;
			if (view.Type == CameraType.Outside)
			{
				ApplyOutsideSetting(view.Position);
			}
			bool cabin = view.Type == CameraType.Cabin;
			if (carCamera != null && carCamera.GetComponent<Camera>() != null)
			{
				carCamera.GetComponent<Camera>().enabled = !cabin;
			}
			if (cabCamera != null)
			{
				cabCamera.enabled = cabin;
			}
			UpdateButtons();
			if (CameraPositionChanged != null)
			{
				CameraPositionChanged(view.Position, view.Type);
			}
		}

		/// <summary>
		/// Sets the follow camera's yaw, pitch and distance from the vehicle's setting for this
		/// position.
		/// </summary>
		private void ApplyOutsideSetting(RelativeCameraPosition position)
		{
			CarCameraSettings settings = VehicleCameraSettings;
			if (carCamera == null || settings == null)
			{
				return;
			}
			foreach (OutsideCameraSetting setting in settings.OutsideCameraPositions)
			{
				if (setting.RelativePosition == position)
				{
					carCamera.yawAngle = setting.YawAngle;
					carCamera.pitchAngle = setting.PitchAngle;
					carCamera.distance = setting.Distance;
					return;
				}
			}
		}

		private void UpdateButtons()
		{
			foreach (CameraPositionCommand command in commands)
			{
				bool current = command.cameraType == CurrentCamType && (CurrentCamType == CameraType.Cabin || command.cameraPosition == CurrentCameraPosition);
				command.button.defaultState = current;
				command.button.SetStateWithoutEvent(current);
			}
		}

		private CarCameraSettings VehicleCameraSettings
		{
			get
			{
				if (VehicleSettingsManager.Instance == null || VehicleSettingsManager.Instance.CurrentVehicleSettings == null)
				{
					return null;
				}
				return VehicleSettingsManager.Instance.CurrentVehicleSettings.CameraSettings;
			}
		}
	}
}
