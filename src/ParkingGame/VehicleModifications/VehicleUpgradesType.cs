/*
 * Declares one upgrade type, UnityCarUpgrade, valued 0.
 */
using UnityEngine;

namespace ParkingGame.VehicleModifications
{
	public enum VehicleUpgradesType
	{
		UnityCarUpgrade
	}
}
