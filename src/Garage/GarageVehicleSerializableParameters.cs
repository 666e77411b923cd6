/*
 * Stores one vehicle's selected color id and upgrade level, along with the ceiling for that level.
 */
namespace Garage
{
	/// <summary>
	/// Class to save/load and store current GarageVehicle parameters
	/// </summary>
	public class GarageVehicleSerializableParameters
	{
		public GarageVehicleSerializableParameters(VehicleType vehicleType)
		{
			currentColorID = 0;
			upgradeLevel = 0;
			maxUpgradeLevel = GarageUpgrades.GetMaxUpgradeLevelForVehicle(vehicleType);
		}
		
		/// <summary>
		/// Leaves all three values at 0, including maxUpgradeLevel, unlike the typed constructor.
		/// </summary>
		public GarageVehicleSerializableParameters()
		{
		}
	
		public int currentColorID { get; set; }
		
		public int upgradeLevel { get; set; }
		
		public int maxUpgradeLevel { get; set; }
		
		public override string ToString()
		{
			return string.Format("currentColorID={0}, upgradeLevel={1}, maxUpgradeLevel={2}", currentColorID, upgradeLevel, maxUpgradeLevel);
		}
	}
}
