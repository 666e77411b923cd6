/*
 * Plays a falling animation when the obstacle is hit, choosing the direction of the fall from the
 * collision.
 */
using UnityEngine;

namespace ParkingGame.Levels {
	public class AnimatedObstacle : Obstacle {

		private Animation animation;
		public string animationForward = "fallForward";
		public string animationBackward = "fallBackward";

		protected override void Awake(){
			base.Awake ();
			animation = this.GetComponent<Animation> ();
		}

		public override void ReactToCollision(Collision collision){
			// A relative velocity under 90 degrees from the local right axis plays
			// animationForward; an angle of exactly 90 degrees or more plays animationBackward.
			float angle = Vector3.Angle (this.transform.right, collision.relativeVelocity);
			if (angle < 90) {
				animation.Play (animationForward);
			} else {
				animation.Play (animationBackward);
			}
		}
	}
}
