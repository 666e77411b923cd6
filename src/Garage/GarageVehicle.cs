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

		/// <summary>
		/// Paints the model in the chosen colour, the vehicle's own for swatch 0, else the garage colour row's, and
		/// keeps it for the level's vehicle of this type.
		/// </summary>
		public void Paint()
		{
			Color color = CurrentColorID == 0 ? defaultColor : GarageColorsList.Instance.GetColor(CurrentColorID);
			Settings.GameSettings.Instance.vehicleColors[vehicleType] = color;
			Paint(gameObject, color);
		}

		/// <summary>
		/// Gives the material of every renderer under the model the colour.
		/// </summary>
		public static void Paint(GameObject model, Color color)
		{
			foreach (Renderer renderer in model.GetComponentsInChildren<Renderer>(true))
			{
				if (renderer.sharedMaterial != null)
				{
					renderer.material.color = color;
				}
			}
		}
	}
}
