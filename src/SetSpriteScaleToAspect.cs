/*
 * Sets the sprite's uniform scale once, interpolating linearly between scaleMin and scaleMax by
 * where the screen aspect lies between aspectMin and aspectMax.
 */
using UnityEngine;

public class SetSpriteScaleToAspect : MonoBehaviour {
	public exSprite sprite;
	public Vector2 aspectMin;
	public Vector2 aspectMax;
	public float scaleMin;
	public float scaleMax;

	void Awake() {
		var minSpectr = aspectMin.x / aspectMin.y;
		var maxSpectr = aspectMax.x / aspectMax.y;
		var devaceScreenScpectr = ((float)Screen.width) / ((float)Screen.height);
		var spectrDifference = maxSpectr - minSpectr;
		var currentSpectrDifference = devaceScreenScpectr - minSpectr;
		// For a range of 4:3 to 16:9, a 14:9 screen gives 0.5. Outside the range the value
		// extrapolates rather than clamps.
		var interpolationPower = currentSpectrDifference / spectrDifference;
		var scaleDiff = scaleMax - scaleMin;
		sprite.scale = Vector2.one * (scaleMin + scaleDiff * interpolationPower);
	}

}
