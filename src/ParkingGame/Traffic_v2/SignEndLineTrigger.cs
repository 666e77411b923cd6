/*
 * Passes the vehicle's entry into the end-line collider on to the parent sign.
 */
using ParkingGame.Gameplay; using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    public class SignEndLineTrigger : SignTrigger
    {
        protected override void OnEnter()
        {
            _sign.OnEndLineEnter();
        }
    }
}
