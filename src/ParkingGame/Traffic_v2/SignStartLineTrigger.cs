/*
 * Passes vehicle entry into and exit from the start-line collider on to the parent sign's
 * start-line handlers.
 */
using ParkingGame.Gameplay; using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    public class SignStartLineTrigger : SignTrigger
    {
        protected override void OnEnter()
        {
            _sign.OnStartLineEnter();
        }

        protected override void OnExit()
        {
            _sign.OnStartLineExit();
        }
    }
}
