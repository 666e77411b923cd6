/*
 * Tweens the color of a single exSprite from colorFrom to colorTo over animationTime.
 */
using UnityEngine;

namespace AnimationContainers {
	public class exSpriteColorAnimation : AnimationContainer {

		private Color change;
		private Color colorFrom;
		private exSprite sprite;

		/// <summary>
		/// sprite must not be null, because sprite.transform is read for the base constructor
		/// before this body runs.
		/// </summary>
		public exSpriteColorAnimation(exSprite sprite, Color colorFrom, Color colorTo, float animationTime, Ease ease) : base(sprite.transform, animationTime, ease) {
			this.sprite = sprite;
			this.change = colorTo - colorFrom;
			this.colorFrom = colorFrom;
		}

		/// <summary>
		/// Within the duration, the eased color is written and then Commit is called on the sprite.
		/// </summary>
		public override bool MoveTo(float elapsedTime) {
			if (elapsedTime <= animationTime && elapsedTime >= 0) {
				sprite.color = Equations.ChangeColor(elapsedTime, colorFrom, change, animationTime, ease);
				sprite.Commit();
				return true;
			}
			else if (elapsedTime > animationTime) {
				sprite.color = colorFrom + change;
				return false;
			}
			sprite.color = colorFrom;
			return false;
		}

	}
}
