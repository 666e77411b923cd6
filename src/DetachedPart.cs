/*
 * Lets a broken-off part settle and then stop interacting: once its rigidbody sleeps, collisions,
 * its collider and gravity are switched off. Pause freezes the body as kinematic; unpausing makes
 * it dynamic and wakes it.
 */
using UnityEngine;

public class DetachedPart : MonoBehaviour {

	private Rigidbody body;
    
        // Use this for initialization
        private void Start () {
            // Needs the Rigidbody that DetachPart adds before this component.
            body = GetComponent<Rigidbody>();
        }
        
        // Update is called once per frame
        private void Update () {
            if(!body.isKinematic && body.IsSleeping())
            {
                body.detectCollisions = false;
                GetComponent<Collider>().enabled = false;
                body.useGravity = false;
            }
        }
    
        public void Pause(bool isPaused)
        {
            if(isPaused)
            {
                GetComponent<Rigidbody>().isKinematic = true;
                GetComponent<Rigidbody>().Sleep();
            }
            else
            {
                GetComponent<Rigidbody>().isKinematic = false;
                GetComponent<Rigidbody>().WakeUp();
                
            }
        }
}
