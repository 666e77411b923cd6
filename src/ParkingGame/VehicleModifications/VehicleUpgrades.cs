using System.Collections.Generic;

namespace ParkingGame.VehicleModifications
{
	/// <summary>
	/// One upgrade of a vehicle, bought in levels; ApplyUpgrade adds its Level's worth to the vehicle.
	/// </summary>
	public abstract class VehicleUpgrade
	{
		public string Name { get; set; }

		public int Level { get; set; }

		public abstract void ApplyUpgrade(Vehicle vehicle);
	}

	/// <summary>
	/// A vehicle's set of upgrades; ApplyUpgrades applies each one in list order.
	/// </summary>
	public class VehicleUpgrades
	{
		public List<VehicleUpgrade> Upgrades { get; set; }

		public VehicleUpgrades()
		{
			Upgrades = new List<VehicleUpgrade>();
		}

		/// <summary>
		/// Fills Upgrades; subclasses list their own.
		/// </summary>
		public virtual void InitUpgrades()
		{
		}

		public virtual void ApplyUpgrades(Vehicle vehicle)
		{
			foreach (VehicleUpgrade upgrade in Upgrades)
			{
				upgrade.ApplyUpgrade(vehicle);
			}
		}
	}
}
