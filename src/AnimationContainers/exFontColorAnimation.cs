/*
 * Tweens the top and bottom colors of an exSpriteFont together. Each color eases from its own
 * start by its own change over one shared duration. The font's transform goes to the base class,
 * but the colors are written straight to the font.
 */
using UnityEngine;

namespace AnimationContainers {
	public class exFontColorAnimation : AnimationContainer {

		/// <summary>
		/// These hold per-channel to-minus-from differences. For example, a top color fading from
		/// alpha 1 to 0 stores -1 in changeTop.a.
		/// </summary>
		private Color changeTop, changeBot;
		private Color colorFromTop, colorFromBot;
		private exSpriteFont spriteFont;

		/// <summary>
		/// spriteFont must not be null, because spriteFont.transform is read for the base
		/// constructor before this body runs.
		/// </summary>
		public exFontColorAnimation(exSpriteFont spriteFont, Color colorFromTop, Color colorFromBot, Color colorToTop, Color colorToBot, float animationTime, Ease ease) : base(spriteFont.transform, animationTime, ease) {
			this.spriteFont = spriteFont;
			this.changeTop = colorToTop - colorFromTop;
			this.changeBot = colorToBot - colorFromBot;
			this.colorFromTop = colorFromTop;
			this.colorFromBot = colorFromBot;
		}

		public override bool MoveTo(float elapsedTime) {
			if (elapsedTime <= animationTime && elapsedTime >= 0) {
				spriteFont.topColor = Equations.ChangeColor(elapsedTime, colorFromTop, changeTop, animationTime, ease);
				spriteFont.botColor = Equations.ChangeColor(elapsedTime, colorFromBot, changeBot, animationTime, ease);
				return true;
			}
			else if (elapsedTime > animationTime) {
				spriteFont.topColor = colorFromTop + changeTop;
				spriteFont.botColor = colorFromBot + changeBot;
				return false;
			}
			spriteFont.topColor = colorFromTop;
			spriteFont.botColor = colorFromBot;
			return false;
		}

	}
}
