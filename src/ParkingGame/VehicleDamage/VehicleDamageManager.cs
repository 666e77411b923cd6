using UnityEngine;

namespace ParkingGame.VehicleDamage
{
	/// <summary>
	/// Knows the damage model (CarDamageBones) of the current vehicle; Init is called by the model
	/// once its parts are set up. Found in the scene, or made on first use.
	/// </summary>
	public class VehicleDamageManager : MonoBehaviour
	{
		private static VehicleDamageManager instance;

		public static VehicleDamageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<VehicleDamageManager>();
				}
				if (instance == null)
				{
					instance = new GameObject("VehicleDamageManager").AddComponent<VehicleDamageManager>();
				}
				return instance;
			}
		}

		public CarDamageBones Damage { get; private set; }

		public void Init()
		{
			Damage = FindObjectOfType<CarDamageBones>();
		}
	}
}
