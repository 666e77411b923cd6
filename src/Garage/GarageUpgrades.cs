using ParkingGame.VehicleModifications;

namespace Garage
{
	/// <summary>
	/// Upgrade levels of the garage's vehicles, kept in the garage config: a level goes up to the vehicle's
	/// maximum and down to 0, one step a call; the loaded vehicle gets the upgrades of its level.
	/// </summary>
	public static class GarageUpgrades
	{
		private static Vehicle upgradedVehicle;
		private static int appliedUpgradeLevel;

		/// <summary>
		/// The limit the garage config gives the vehicle type; a type the config does not name has no upgrades.
		/// </summary>
		public static int GetMaxUpgradeLevelForVehicle(VehicleType vehicleType)
		{
			GarageVehicleSerializableParameters parameters;
			if (GarageConfigDataManager.Instance.Config.vehiclesParameters.TryGetValue(vehicleType, out parameters))
			{
				return parameters.maxUpgradeLevel;
			}
			return 0;
		}

		/// <summary>
		/// Raises the vehicle's level by one and saves it; false, with nothing changed, at the maximum.
		/// </summary>
		public static bool UpgradeVehicle(VehicleType vehicleType)
		{
			GarageVehicleSerializableParameters parameters = GarageConfigDataManager.Instance.Config.GetSerializableParameters(vehicleType);
			if (parameters.upgradeLevel >= parameters.maxUpgradeLevel)
			{
				return false;
			}
			parameters.upgradeLevel++;
			GarageConfigDataManager.Instance.Save();
			return true;
		}

		/// <summary>
		/// Lowers the vehicle's level by one and saves it; false, with nothing changed, at level 0.
		/// </summary>
		public static bool DowngradeVehicle(VehicleType vehicleType)
		{
			GarageVehicleSerializableParameters parameters = GarageConfigDataManager.Instance.Config.GetSerializableParameters(vehicleType);
			if (parameters.upgradeLevel <= 0)
			{
				return false;
			}
			parameters.upgradeLevel--;
			GarageConfigDataManager.Instance.Save();
			return true;
		}

		/// <summary>
		/// Gives the vehicle the upgrades of its type's saved level (GameManager calls it when it loads the
		/// vehicle). The upgrades add onto the car's values and the car stays over level restarts, so only the
		/// difference from the level it already has is applied.
		/// </summary>
		public static void ApplyUpgrades(Vehicle vehicle, VehicleType vehicleType)
		{
			if (vehicle != upgradedVehicle)
			{
				upgradedVehicle = vehicle;
				appliedUpgradeLevel = 0;
			}
			int level = GarageConfigDataManager.Instance.Config.GetSerializableParameters(vehicleType).upgradeLevel;
			if (level == appliedUpgradeLevel)
			{
				return;
			}
			UnityCarUpgrades upgrades = new UnityCarUpgrades();
			upgrades.InitUpgrades();
			foreach (VehicleUpgrade upgrade in upgrades.Upgrades)
			{
				upgrade.Level = level - appliedUpgradeLevel;
			}
			upgrades.ApplyUpgrades(vehicle);
			appliedUpgradeLevel = level;
		}
	}
}
