/*
 * Serializable records pairing an upgrade's name with its level, and a wrapper holding an array of
 * them.
 */
using ParkingGame.VehicleModifications;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ParkingGame.VehicleModifications
{
	[Serializable]
	public class UpgradesState
	{
		public UpgradeState[] states { get; set; }
	}

	[Serializable]
	public class UpgradeState
	{
		public string Name { get; set; }
		public float Level { get; set; }
	}
}
