/*
 * Scores a stop sign. A player who comes to rest in the zone gains one sign comfort point. A
 * player who reaches the end line still in the zone, without having stopped, loses one.
 */
using ParkingGame.Gameplay; using ParkingGame.Scoring;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    public class SignStop : Sign
    {
        public override void OnEndLineEnter()
        {
            if (state == SignState.PlayerInZone)
            {
                ComfortPoints.Instance.DecreasePoints(ComfortPoints.ComfortPointsType.Sign,1);
            }

            base.OnEndLineEnter();
        }

        private void Update()
        {
            if (state==SignState.PlayerInZone && GameManager.Instance.Vehicle!=null && Mathf.Abs(GameManager.Instance.Vehicle.Velocity)<0.01f)
            {
                ComfortPoints.Instance.IncreasePoints(ComfortPoints.ComfortPointsType.Sign,1);
                // Leaving PlayerInZone makes the reward happen once and skips the end-line
                // penalty.
                state = SignState.PlayerStoppedInZone;
                
            }
               
                
        }
    }
}
