/*
 * Base trigger for a sign's line colliders. At Awake it finds the Sign on itself or a parent. It
 * then calls OnEnter or OnExit only for colliders whose layer is in triggerLayer.
 */
using ParkingGame.Gameplay; using UnityEngine;

namespace ParkingGame.Traffic_v2
{
    public class SignTrigger : MonoBehaviour
    {
        
        public LayerMask triggerLayer;

        protected Sign _sign;

        protected virtual void Awake()
        {
            _sign = GetComponentInParent<Sign>();
        }

        private void OnTriggerEnter(Collider other)
        {
            // Tests the collider's layer bit against the mask; for example, layer 8 passes only if
            // the value 256 is set in the mask.
            if ((triggerLayer.value & (1 << other.gameObject.layer)) != 0)
            {
                OnEnter();
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if ((triggerLayer.value & (1 << other.gameObject.layer)) != 0)
            {
                OnExit();
            }
        }

        protected virtual void OnEnter()
        {
          
        }
       
        protected virtual void OnExit()
        {
        }
    }
}
