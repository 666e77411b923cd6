/*
 * Tweens a transform's local scale from scaleFrom to scaleTo, with the same timing rules as the
 * other containers.
 */
using UnityEngine;

namespace AnimationContainers {
	public class ScaleAnimation : AnimationContainer {

		private Vector3 change;
		private Vector3 scaleFrom;

		public ScaleAnimation(Transform transform, Vector3 scaleFrom, Vector3 scaleTo, float animationTime, Ease ease) : base(transform, animationTime, ease) {
			this.change = scaleTo - scaleFrom;
			this.scaleFrom = scaleFrom;
		}

		/// <summary>
		/// Past the end, the scale snaps to scaleFrom + change, which is scaleTo. A negative time
		/// restores scaleFrom. Only calls within the duration return true.
		/// </summary>
		public override bool MoveTo(float elapsedTime) {
			if (elapsedTime <= animationTime && elapsedTime >= 0) {
				transform.localScale = Equations.ChangeVector(elapsedTime, scaleFrom, change, animationTime, ease);
				return true;
			}
			else if (elapsedTime > animationTime) {
				transform.localScale = scaleFrom + change;
				return false;
			}
			transform.localScale = scaleFrom;
			return false;
		}

	}
}
