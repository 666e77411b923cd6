/*
 * Holds the garage's saved choices: per-vehicle-type parameters and the selected vehicle type,
 * with an event raised when that type changes. Parameters are created on first request, so callers
 * never get a missing entry.
 */
using System;
using System.Collections.Generic;


namespace Garage
{
	public class GarageConfig
	{
		public GarageConfig()
		{
			if (vehiclesParameters == null)
			{
				vehiclesParameters = new Dictionary<VehicleType, GarageVehicleSerializableParameters>();
			}
			
			// Starts at -1 so the first assignment of any other type through CurrentVehicleType
			// raises the change event.
			currentVehicleType = (VehicleType)(-1);
		}
		
		public Dictionary<VehicleType, GarageVehicleSerializableParameters> vehiclesParameters { get; set; }
		
		/// <summary>
		/// Setting this lowercase property bypasses the event. CurrentVehicleType below is the
		/// notifying wrapper.
		/// </summary>
		public VehicleType currentVehicleType { get; set; }
		public VehicleType CurrentVehicleType
		{
			get { return currentVehicleType; }
			set
			{
				if (currentVehicleType != value)
				{
					currentVehicleType = value;
					
					OnCurrenGarageVehicleTypeChanged(value);
				}
			}
		}
		
		public event Action<VehicleType> CurrentGarageVehicleTypeChanged;
		
		private void OnCurrenGarageVehicleTypeChanged(VehicleType vehicleType)
		{
			if (CurrentGarageVehicleTypeChanged != null)
			{
				CurrentGarageVehicleTypeChanged(vehicleType);
			}
		}
		
		public GarageVehicleSerializableParameters GetSerializableParameters(VehicleType vehicleType)
		{
			GarageVehicleSerializableParameters vehicleParameters;
			if (!vehiclesParameters.TryGetValue(vehicleType, out vehicleParameters))
			{
				// A missing type gets fresh defaults, stored so later calls return the same
				// object.
				vehicleParameters = new GarageVehicleSerializableParameters(vehicleType);
				vehiclesParameters.Add(vehicleType, vehicleParameters);
			}
			
			return vehicleParameters;
		}
		
		public override string ToString()
		{
			string info = "[GARAGE CONFIG]";
			info += "\nCurrentVehicleType: " + currentVehicleType;
			
			string vehicleInfo = string.Empty;
			int count = 0;
			foreach (KeyValuePair<VehicleType, GarageVehicleSerializableParameters> keyValuePair in vehiclesParameters)
			{
				count++;
				vehicleInfo += "\n" + keyValuePair.Key + ": " + keyValuePair.Value;
			}
			
			// With two entries the text reads "CurrentVehicleType: X, Vehicles Count: 2", followed
			// by one line per entry.
			info += ", Vehicles Count: " + count + vehicleInfo;
			
			return info;
		}
	}
}
