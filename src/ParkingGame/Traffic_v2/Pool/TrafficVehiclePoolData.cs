/*
 * Serializable vehicle pooling settings per TrafficVehicleType: a prefab, a default size, and
 * entries pairing a device performance class with its own pool size.
 */
using System;
using System.Collections.Generic;
using ParkingGame.TrafficCommon;
using UnityEngine;

namespace ParkingGame.Traffic_v2.Pool
{
	[Serializable]
	public class VehiclePool
	{
		public Performance.DevicePerformanceClass devicePerformance;

		/// <summary>
		/// A new entry starts at ten.
		/// </summary>
		public int vehiclePoolSize = 10;
	}

	[Serializable]
	public class TrafficVehiclePoolData
	{
		public TrafficVehicleType vehicleType;

		public GameObject vehiclePrefab;

		public int defaultVehiclePool;

		public List<VehiclePool> vehiclePool = new List<VehiclePool>();
	}
}
