using UnityEngine;

namespace Garage
{
	/// <summary>
	/// The vehicles on the garage platform, one per child; only the garage's current vehicle is shown, painted in its
	/// chosen colour and again whenever the garage's colour row changes it.
	/// Bringing another element of the slide list into focus chooses that element's vehicle for the next level.
	/// </summary>
	public class GarageVehiclesList : MonoBehaviour
	{
		private static GarageVehiclesList instance;

		public static GarageVehiclesList Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType(typeof(GarageVehiclesList)) as GarageVehiclesList;
				}

				return instance;
			}
		}

		/// <summary>
		/// The list the player browses the vehicles on; each element carries a GarageVehicleTypeID.
		/// </summary>
		public SlideList slideList;

		private GarageVehicle[] garageVehicles;

		/// <summary>
		/// The vehicle of the garage config's current type; the first one when the config names none of them.
		/// </summary>
		public GarageVehicle CurrentGarageVehicle
		{
			get
			{
				GarageVehicle[] vehicles = GarageVehicles;
				foreach (GarageVehicle vehicle in vehicles)
				{
					if (vehicle.vehicleType == GarageConfigDataManager.Instance.Config.CurrentVehicleType)
					{
						return vehicle;
					}
				}
				return vehicles.Length > 0 ? vehicles[0] : null;
			}
		}

		/// <summary>
		/// Collected on first use, as the garage manager may ask before this list's Awake.
		/// </summary>
		private GarageVehicle[] GarageVehicles
		{
			get
			{
				if (garageVehicles == null)
				{
					garageVehicles = new GarageVehicle[transform.childCount];
					for (int i = 0; i < garageVehicles.Length; i++)
					{
						garageVehicles[i] = transform.GetChild(i).GetComponent<GarageVehicle>();
					}
				}
				return garageVehicles;
			}
		}

		private void Awake()
		{
			GarageManager.Instance.GarageVehicleChanged += ShowVehicle;
			if (slideList != null)
			{
				slideList.FocusChange += HandleFocusChange;
			}
		}

		private void Start()
		{
			ShowVehicle(CurrentGarageVehicle);
			GarageColorsList.Instance.GarageVehicleColorChanged += HandleColorChange;
		}

		private void OnDestroy()
		{
			if (GarageManager.Instance != null)
			{
				GarageManager.Instance.GarageVehicleChanged -= ShowVehicle;
			}
			if (slideList != null)
			{
				slideList.FocusChange -= HandleFocusChange;
			}
			if (GarageColorsList.Instance != null)
			{
				GarageColorsList.Instance.GarageVehicleColorChanged -= HandleColorChange;
			}
		}

		private void ShowVehicle(GarageVehicle garageVehicle)
		{
			foreach (GarageVehicle vehicle in GarageVehicles)
			{
				vehicle.gameObject.SetActive(vehicle == garageVehicle);
			}
			garageVehicle.Paint();
		}

		private void HandleColorChange(int id)
		{
			CurrentGarageVehicle.Paint();
		}

		private void HandleFocusChange(ListElement element)
		{
			VehicleType vehicleType = element.GetComponent<GarageVehicleTypeID>().vehicleType;
			if (CurrentGarageVehicle.vehicleType != vehicleType)
			{
				Settings.GameSettings.Instance.levelSettings.VehicleType = vehicleType;
			}
		}
	}
}
