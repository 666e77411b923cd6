using UnityEngine;

namespace ParkingGame.VehicleSettings
{
	/// <summary>
	/// The settings of one vehicle: its cameras and its steering.
	/// </summary>
	[System.Serializable]
	public class VehicleSettingsSet
	{
		public VehicleSettingsSet()
		{
			CameraSettings = new CarCameraSettings();
			SteeringSettings = new VehicleSteeringSettings();
		}

		public CarCameraSettings CameraSettings { get; set; }

		public VehicleSteeringSettings SteeringSettings { get; set; }
	}

	/// <summary>
	/// Holds the settings of the current vehicle (defaults until a vehicle sets its own).
	/// </summary>
	public class VehicleSettingsManager : MonoBehaviour
	{
		public static VehicleSettingsManager Instance { get; private set; }

		public VehicleSettingsSet CurrentVehicleSettings { get; set; }

		void Awake()
		{
			Instance = this;
			if (CurrentVehicleSettings == null)
			{
				CurrentVehicleSettings = new VehicleSettingsSet();
			}
		}

		void OnDestroy()
		{
			if (Instance == this)
			{
				Instance = null;
			}
		}
	}
}
