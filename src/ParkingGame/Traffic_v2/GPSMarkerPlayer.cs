/*
 * A GPSMarker whose followed transform is set to the player's vehicle. It takes the vehicle when
 * GameManager raises VehicleLoaded and again on each enable, which covers a vehicle that was
 * loaded before the marker was enabled. Placement is left to the base class.
 */
using ParkingGame.Gameplay;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    public class GPSMarkerPlayer : GPSMarker
    {
        protected override void Awake()
        {
            base.Awake();
            GameManager.Instance.VehicleLoaded += OnVehicleLoaded;
        }

        private void OnVehicleLoaded ()
        {
            if (GameManager.Instance.Vehicle != null)
            {
                followTarget = GameManager.Instance.Vehicle.transform;
            }
        }

        private void OnEnable ()
        {
            if (GameManager.Instance.Vehicle != null)
            {
                followTarget = GameManager.Instance.Vehicle.transform;
            }
        }
    }
}
