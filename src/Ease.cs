using UnityEngine;

/// <summary>
/// Easing curves for the tweens (AnimationContainers, AnimationData).
/// </summary>
public enum Ease
{
	Linear,
	EaseInQuad,
	EaseOutQuad,
	EaseInOutQuad,
	EaseInCubic,
	EaseOutCubic,
	EaseInOutCubic,
	EaseInSine,
	EaseOutSine,
	EaseInOutSine,
	EaseInExpo,
	EaseOutExpo,
	EaseInOutExpo,
	EaseInBack,
	EaseOutBack,
	EaseOutBounce
}

/// <summary>
/// Easing maths in the start + change form: at time t of duration d the value goes from b (t = 0) to
/// b + c (t = d) along the curve.
/// </summary>
public static class Equations
{
	public static float Change(float t, float b, float c, float d, Ease ease)
	{
		if (d <= 0f) return b + c;
		float p = Mathf.Clamp01(t / d);
		return b + c * Curve(p, ease);
	}

	public static Vector3 ChangeVector(float t, Vector3 b, Vector3 c, float d, Ease ease)
	{
		if (d <= 0f) return b + c;
		return b + c * Curve(Mathf.Clamp01(t / d), ease);
	}

	public static Color ChangeColor(float t, Color b, Color c, float d, Ease ease)
	{
		float k = d <= 0f ? 1f : Curve(Mathf.Clamp01(t / d), ease);
		return new Color(b.r + c.r * k, b.g + c.g * k, b.b + c.b * k, b.a + c.a * k);
	}

	/// <summary>The curve's progress (0 at p = 0, 1 at p = 1) at the time fraction p.</summary>
	public static float Curve(float p, Ease ease)
	{
		switch (ease)
		{
			case Ease.EaseInQuad: return p * p;
			case Ease.EaseOutQuad: return p * (2f - p);
			case Ease.EaseInOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
			case Ease.EaseInCubic: return p * p * p;
			case Ease.EaseOutCubic: return 1f - (1f - p) * (1f - p) * (1f - p);
			case Ease.EaseInOutCubic: return p < 0.5f ? 4f * p * p * p : 1f - 4f * (1f - p) * (1f - p) * (1f - p);
			case Ease.EaseInSine: return 1f - Mathf.Cos(p * Mathf.PI * 0.5f);
			case Ease.EaseOutSine: return Mathf.Sin(p * Mathf.PI * 0.5f);
			case Ease.EaseInOutSine: return 0.5f * (1f - Mathf.Cos(p * Mathf.PI));
			case Ease.EaseInExpo: return p <= 0f ? 0f : Mathf.Pow(2f, 10f * (p - 1f));
			case Ease.EaseOutExpo: return p >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * p);
			case Ease.EaseInOutExpo:
				if (p <= 0f || p >= 1f) return p;
				return p < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * p - 10f) : 1f - 0.5f * Mathf.Pow(2f, -20f * p + 10f);
			case Ease.EaseInBack: return p * p * (2.70158f * p - 1.70158f);
			case Ease.EaseOutBack: { float q = p - 1f; return 1f + q * q * (2.70158f * q + 1.70158f); }
			case Ease.EaseOutBounce:
				if (p < 1f / 2.75f) return 7.5625f * p * p;
				if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
				if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
				p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
			default: return p;
		}
	}
}
