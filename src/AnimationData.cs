/*
 * Serializable settings for one tween: animationType picks the kind, and each kind has From/To
 * type enums next to the raw values they qualify. The defaults give an EaseOutExpo ease, unit
 * scale, white colors and an alpha running from 0 to 1.
 */
using System;
using UnityEngine;

// Animation Data
[Serializable]
public class AnimationData {

	public enum AnimationType {
		Move,
		Scale,
		Rotate,
		exSpriteColor,
		exSpriteAlpha,
		exSpriteFontColor,
		exSpriteFontAlpha
	}

	public enum PositionType {
		LocalPosition,
		CurrentPosition,
		ScreenEdgeInside,
		ScreenEdgeOutside,
		RelativeVector
	}

	public enum ScaleType {
		LocalScale,
		CurrentScale,
		RelativeScale
	}

	public enum RotationType {
		LocalRotation,
		CurrentRotation
	}

	public enum ColorType {
		Color,
		CurrentColor
	}

	public enum AlphaType {
		Alpha,
		CurrentAlpha
	}

	public AnimationType animationType;

	public bool isUsed;
	public Ease ease = Ease.EaseOutExpo;
	public Material material;

	/// <summary>
	/// positionFromType goes with positionFrom, and positionFromEdge and edgeMarginFrom sit beside
	/// it. The To group below follows the same layout.
	/// </summary>
	public PositionType positionFromType;
	public Vector3 positionFrom = Vector3.zero;

	public ScreenEdgePosition positionFromEdge;
	public Vector2 edgeMarginFrom = Vector2.zero;

	public PositionType positionToType;
	public Vector3 positionTo = Vector3.zero;

	public ScreenEdgePosition positionToEdge;
	public Vector2 edgeMarginTo = Vector2.zero;

	public bool compensateLocalPosition;

	public ScaleType scaleFromType;
	public Vector3 scaleFrom = Vector3.one;

	public ScaleType scaleToType;
	public Vector3 scaleTo = Vector3.one;

	public RotationType rotationFromType;
	public Vector3 rotationFrom = Vector3.zero;

	public RotationType rotationToType;
	public Vector3 rotationTo = Vector3.zero;

	public ColorType colorFromType;
	public Color colorFrom = Color.white;

	public ColorType colorToType;
	public Color colorTo = Color.white;

	public ColorType fontColorFromType;
	/// <summary>
	/// Font colors keep separate top and bottom values, matching the two colors that
	/// exFontColorAnimation eases.
	/// </summary>
	public Color fontColorFromTop = Color.white;
	public Color fontColorFromBot = Color.white;

	public ColorType fontColorToType;
	public Color fontColorToTop = Color.white;
	public Color fontColorToBot = Color.white;

	public AlphaType alphaFromType;
	public float alphaFrom = 0f;

	public AlphaType alphaToType = AlphaType.Alpha;
	public float alphaTo = 1f;

	public AlphaType fontAlphaFromType;
	/// <summary>
	/// Font alpha likewise keeps separate top and bottom values, with one type enum for each end.
	/// </summary>
	public float fontAlphaFromTop = 0f;
	public float fontAlphaFromBot = 0f;

	public AlphaType fontAlphaToType;
	public float fontAlphaToTop = 1f;
	public float fontAlphaToBot = 1f;
}
