/*
 * Calls MineManager's Explode when a vehicle enters the trigger, except while paused or on Baby
 * difficulty, and then stays disarmed for four seconds. The _canApplyForce flag is the shared
 * gate: OnTriggerEnter clears it before exploding, and the ResetMe coroutine sets it again through
 * ResetObjectState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ParkingGame.Gameplay;

namespace ParkingGame.Levels.Mines {
	public class Mine : LevelElement {
		private bool _canApplyForce = true;

		public float explosionForceMultiplier = 6.0f;
		public float explosionRadius = 5.0f;
		public float upwardsModifier = 3.0f;

		public bool CanApplyForce{ get {return _canApplyForce; } }

		private void OnTriggerEnter (Collider other){
			
			if (GameManager.Instance.IsPaused == false && Settings.GameSettings.Instance.levelSettings.GameDifficulty != GameDifficulty.Baby && other.gameObject.layer == LayerMask.NameToLayer ("Vehicle")) {
				// The Rigidbody is expected two levels up from the collider. If the collider has
				// no grandparent, the fallback lookup on the collider itself is used.
				Transform grandparent = other.transform.parent != null ? other.transform.parent.parent : null;
				Rigidbody rb = grandparent != null ? grandparent.GetComponent<Rigidbody> () : null;
				if(rb == null) {
					rb = other.GetComponent<Rigidbody> ();
				}

				if (rb != null) {
					if (CanApplyForce) {
						// The flag is cleared before Explode, so further trigger entries during
						// the wait do nothing.
						_canApplyForce = false;
						MineManager.Instance.Explode (this.transform.position, rb, explosionForceMultiplier, explosionRadius, upwardsModifier);
						// The coroutine is started by name, so renaming ResetMe breaks the
						// re-arming without a compile error.
						this.StartCoroutine ("ResetMe");
					} 
				} else {
					Debug.Log ("Did not find rigidbody");
				}
			}
		}

		public IEnumerator ResetMe(){ 
			yield return new WaitForSeconds (4.0f);
			this.ResetObjectState ();
		}

		public override void ResetObjectState(){
			base.ResetObjectState ();
			this._canApplyForce = true;
		}
	}
}
