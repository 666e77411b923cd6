/*
 * Holds the player's zone state for a traffic sign, driven by the start-line and end-line
 * triggers. Subclasses override the handlers to score first and then call base.
 */
using ParkingGame.Gameplay;
using ParkingGame.Scoring;
using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    public class Sign : MonoBehaviour
    {
        public enum SignState
        {
            PlayerOutsideZone,
            PlayerInZone,
            PlayerStoppedInZone
        }

        public SignState state;

        public virtual void OnEndLineEnter()
        {
            state = SignState.PlayerOutsideZone;
        }


        public virtual void OnStartLineEnter()
        {
           

            // Only vehicles heading the same way as the sign count: a dot product above 0.7 means
            // their forward vectors differ by less than about 45 degrees.
            if (Vector3.Dot(GameManager.Instance.Vehicle.transform.forward,transform.forward)>.7f)
            {
                state = SignState.PlayerInZone;
               
            }
           
        }

        public virtual void OnStartLineExit()
        {
            state = SignState.PlayerOutsideZone;
        }

      

     
    }
}
