/*
 * Serializable pedestrian pooling settings: a prefab, a default pool size and a list of
 * PedestrianPool entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Traffic_v2.Pool
{
	[Serializable]
	public class PedestrianPoolData
	{
		public GameObject pedestrianPrefab;

		public int defaultPedestrianPool;

		public List<PedestrianPool> pedestrianPool = new List<PedestrianPool>();
	}
}
