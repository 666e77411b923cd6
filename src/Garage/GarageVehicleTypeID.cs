using UnityEngine;

namespace Garage
{
	/// <summary>
	/// Names the vehicle type an element of the garage's vehicle list stands for.
	/// </summary>
	public class GarageVehicleTypeID : MonoBehaviour
	{
		public VehicleType vehicleType;
	}
}
