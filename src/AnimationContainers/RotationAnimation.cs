/*
 * Tweens a transform's local rotation by easing Euler angles from rotateFrom toward rotateTo and
 * turning each eased vector into a quaternion.
 */
using UnityEngine;

namespace AnimationContainers {
	public class RotationAnimation : AnimationContainer {

		private Vector3 change;
		private Vector3 rotateFrom;

		public RotationAnimation(Transform transform, Vector3 rotateFrom, Vector3 rotateTo, float animationTime, Ease ease) : base(transform, animationTime, ease) {
			this.change = rotateTo - rotateFrom;
			this.rotateFrom = rotateFrom;
		}

		/// <summary>
		/// The Euler vector itself is interpolated, so a tween from 0 to 350 degrees turns through
		/// 350 degrees rather than 10 degrees the other way.
		/// </summary>
		public override bool MoveTo(float elapsedTime) {
			if (elapsedTime <= animationTime && elapsedTime >= 0) {
				transform.localRotation = Quaternion.Euler(Equations.ChangeVector(elapsedTime, rotateFrom, change, animationTime, ease));
				return true;
			}
			else if (elapsedTime > animationTime) {
				transform.localRotation = Quaternion.Euler(rotateFrom + change);
				return false;
			}
			transform.localRotation = Quaternion.Euler(rotateFrom);
			return false;
		}

	}
}
