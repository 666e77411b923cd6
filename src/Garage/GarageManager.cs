using System;
using Settings;
using UnityEngine;

namespace Garage
{
	/// <summary>
	/// The garage in the menu. The vehicle chosen for the next level (the level settings' VehicleType) and the
	/// garage config's current vehicle follow each other: the saved choice is taken on opening, and a new choice
	/// is saved and announced to the garage's parts through GarageVehicleChanged.
	/// </summary>
	public class GarageManager : MonoBehaviour
	{
		private static GarageManager instance;

		public static GarageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType(typeof(GarageManager)) as GarageManager;
				}

				return instance;
			}
		}

		/// <summary>
		/// Whether the garage offers colours to choose; without it the colour row hides itself.
		/// </summary>
		public bool colorPicker = true;

		public event Action<GarageVehicle> GarageVehicleChanged;

		private void Awake()
		{
			GarageConfig config = GarageConfigDataManager.Instance.Config;
			config.CurrentGarageVehicleTypeChanged += HandleCurrentGarageVehicleTypeChanged;
			GameSettings.Instance.levelSettings.VehicleTypeChanged += HandleVehicleTypeChanged;

			if (Enum.IsDefined(typeof(VehicleType), config.CurrentVehicleType))
			{
				GameSettings.Instance.levelSettings.VehicleType = config.CurrentVehicleType;
			}
			else
			{
				config.CurrentVehicleType = GameSettings.Instance.levelSettings.VehicleType;
			}
		}

		private void OnDestroy()
		{
			GarageConfigDataManager.Instance.Config.CurrentGarageVehicleTypeChanged -= HandleCurrentGarageVehicleTypeChanged;
			GameSettings.Instance.levelSettings.VehicleTypeChanged -= HandleVehicleTypeChanged;
			if (instance == this)
			{
				instance = null;
			}
		}

		private void HandleVehicleTypeChanged(VehicleType vehicleType)
		{
			GarageConfigDataManager.Instance.Config.CurrentVehicleType = vehicleType;
		}

		private void HandleCurrentGarageVehicleTypeChanged(VehicleType vehicleType)
		{
			GarageConfigDataManager.Instance.Save();
			OnGarageVehicleChanged(GarageVehiclesList.Instance.CurrentGarageVehicle);
		}

		private void OnGarageVehicleChanged(GarageVehicle garageVehicle)
		{
			if (GarageVehicleChanged != null)
			{
				GarageVehicleChanged(garageVehicle);
			}
		}
	}
}
