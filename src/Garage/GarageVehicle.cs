using UnityEngine;

namespace Garage
{
	/// <summary>
	/// One vehicle on the garage platform. Its colour choice is kept in the garage config under its type.
	/// </summary>
	public class GarageVehicle : MonoBehaviour
	{
		public VehicleType vehicleType;
		/// <summary>
		/// The colour the vehicle comes in; the first colour swatch shows it.
		/// </summary>
		public Color defaultColor = Color.white;
		/// <summary>
		/// Local z the garage camera moves to so the vehicle fills the view.
		/// </summary>
		public float cameraZPos = -10f;
		/// <summary>
		/// Half the vehicle's width, from its centre to a side.
		/// </summary>
		public float MaxWidth = 1f;

		/// <summary>
		/// Index of the chosen colour swatch; setting it saves the garage config.
		/// </summary>
		public int CurrentColorID
		{
			get { return GarageConfigDataManager.Instance.Config.GetSerializableParameters(vehicleType).currentColorID; }
			set
			{
				GarageConfigDataManager.Instance.Config.GetSerializableParameters(vehicleType).currentColorID = value;
				GarageConfigDataManager.Instance.Save();
			}
		}
	}
}
