/*
 * Serializable settings pairing a device performance class with a pedestrian pool size, default
 * ten.
 */
using ParkingGame;
using UnityEngine;

namespace ParkingGame.Traffic_v2.Pool
{
    [System.Serializable]
    public class PedestrianPool
    {
        public Performance.DevicePerformanceClass devicePerformance;
        public int pedestrianPoolSize = 10;
    }
}
