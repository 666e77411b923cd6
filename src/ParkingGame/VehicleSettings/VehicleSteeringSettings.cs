/*
 * Holds steering defaults for a vehicle: a 0.5 steer time deviation, 540 degrees of wheel
 * rotation, the Car steering setup, and manual reverse turned on.
 */
using UnityEngine;

namespace ParkingGame.VehicleSettings
{
    [System.Serializable]
    public class VehicleSteeringSettings
    {
        public VehicleSteeringSettings()
        {
            SteerTimeDeviation = 0.5f;
            MaxSteeringWheelRotation = 540;

            SteeringSetup = SteeringSetupName.Car;

            ManualReverse = true;
        }

        public float SteerTimeDeviation { get; set; }

        public int MaxSteeringWheelRotation { get; set; }

        public SteeringSetupName SteeringSetup { get; set; }

        public bool ManualReverse { get; set; }
    }
}
