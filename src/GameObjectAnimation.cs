using System;
using System.Collections.Generic;
using AnimationContainers;
using UnityEngine;

/// <summary>
/// Plays the tweens described by animationData on this object over animationTime: forward with Play,
/// backward with PlayReverse (from the end to the start values). "Current" from/to types use the
/// values the object had at InitStartValues (Awake, or when a caller calls it after changing sprites).
/// Sprite tweens act on sprites (this object's exSprites when not set), font tweens on its
/// exSpriteFonts. AnimationFinished is raised when a play reaches its end.
/// </summary>
public class GameObjectAnimation : MonoBehaviour
{
	public AnimationData[] animationData = new AnimationData[0];
	public float animationTime = 0.3f;
	public TimeMode timeMode;
	public exSprite[] sprites;

	public event Action<GameObjectAnimation> AnimationFinished;

	private exSpriteFont[] spriteFonts;
	private Vector3 startPosition;
	private Vector3 startScale;
	private Vector3 startRotation;
	private Color[] startSpriteColors;
	private Color[] startFontTop;
	private Color[] startFontBot;
	private bool initialized;

	private List<AnimationContainer> containers = new List<AnimationContainer>();
	private bool playing;
	private bool reverse;
	private float playStart;
	private float currentTime;

	public bool IsPlaying
	{
		get { return playing; }
	}

	/// <summary>Time played in the current (or last stopped) play's direction.</summary>
	public float CurrentTime
	{
		get { return playing ? Mathf.Min(Now - playStart, animationTime) : currentTime; }
	}

	private float Now
	{
		get { return timeMode == TimeMode.GameTime ? Time.time : Time.realtimeSinceStartup; }
	}

	void Awake()
	{
		if (!initialized)
		{
			InitStartValues();
		}
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		float elapsed = Now - playStart;
		if (elapsed < animationTime)
		{
			Apply(elapsed);
			return;
		}
		Apply(animationTime);
		playing = false;
		currentTime = animationTime;
		if (AnimationFinished != null) AnimationFinished(this);
	}

	public void InitStartValues()
	{
		initialized = true;
		startPosition = transform.localPosition;
		startScale = transform.localScale;
		startRotation = transform.localEulerAngles;
		if (sprites == null || sprites.Length == 0)
		{
			sprites = GetComponentsInChildren<exSprite>(true);
		}
		startSpriteColors = new Color[sprites.Length];
		for (int i = 0; i < sprites.Length; i++)
		{
			startSpriteColors[i] = sprites[i].color;
		}
		spriteFonts = GetComponentsInChildren<exSpriteFont>(true);
		startFontTop = new Color[spriteFonts.Length];
		startFontBot = new Color[spriteFonts.Length];
		for (int i = 0; i < spriteFonts.Length; i++)
		{
			startFontTop[i] = spriteFonts[i].topColor;
			startFontBot[i] = spriteFonts[i].botColor;
		}
	}

	public void Play()
	{
		Play(0f);
	}

	/// <summary>Plays forward as if startTime had already been played.</summary>
	public void Play(float startTime)
	{
		Begin(false, startTime);
	}

	public void PlayReverse()
	{
		PlayReverse(0f);
	}

	/// <summary>Plays backward as if startTime had already been played backward.</summary>
	public void PlayReverse(float startTime)
	{
		Begin(true, startTime);
	}

	public void Stop()
	{
		if (playing)
		{
			currentTime = CurrentTime;
			playing = false;
		}
	}

	/// <summary>Stops and puts the object at the start values.</summary>
	public void Rewind()
	{
		SetFrame(false, 0f);
	}

	/// <summary>Stops and puts the object at the end values.</summary>
	public void SetLastFrame()
	{
		SetFrame(false, animationTime);
	}

	/// <summary>Stops and puts the object where a reverse play ends: the start values.</summary>
	public void SetLastFrameReversed()
	{
		SetFrame(true, animationTime);
	}

	public void SetAnimationTime(float time)
	{
		animationTime = time;
	}

	private void Begin(bool backward, float startTime)
	{
		SetFrame(backward, startTime);
		playStart = Now - startTime;
		playing = true;
	}

	private void SetFrame(bool backward, float time)
	{
		if (!initialized)
		{
			InitStartValues();
		}
		playing = false;
		reverse = backward;
		currentTime = time;
		BuildContainers();
		Apply(time);
	}

	/// <summary>Writes every tween's value at the played time (measured in the play's direction).</summary>
	private void Apply(float played)
	{
		float position = Mathf.Clamp(reverse ? animationTime - played : played, 0f, animationTime);
		foreach (AnimationContainer container in containers)
		{
			container.MoveTo(position);
		}
	}

	private void BuildContainers()
	{
		containers.Clear();
		foreach (AnimationData data in animationData)
		{
			switch (data.animationType)
			{
				case AnimationData.AnimationType.Move:
					containers.Add(new MoveAnimation(transform, Position(data.positionFromType, data.positionFrom), Position(data.positionToType, data.positionTo), animationTime, data.ease));
					break;
				case AnimationData.AnimationType.Scale:
					containers.Add(new ScaleAnimation(transform, Scale(data.scaleFromType, data.scaleFrom), Scale(data.scaleToType, data.scaleTo), animationTime, data.ease));
					break;
				case AnimationData.AnimationType.Rotate:
					containers.Add(new RotationAnimation(transform,
						data.rotationFromType == AnimationData.RotationType.CurrentRotation ? startRotation : data.rotationFrom,
						data.rotationToType == AnimationData.RotationType.CurrentRotation ? startRotation : data.rotationTo, animationTime, data.ease));
					break;
				case AnimationData.AnimationType.exSpriteColor:
				case AnimationData.AnimationType.exSpriteAlpha:
					for (int i = 0; i < sprites.Length; i++)
					{
						Color start = startSpriteColors[i];
						Color from, to;
						if (data.animationType == AnimationData.AnimationType.exSpriteColor)
						{
							from = data.colorFromType == AnimationData.ColorType.Color ? data.colorFrom : start;
							to = data.colorToType == AnimationData.ColorType.Color ? data.colorTo : start;
						}
						else
						{
							from = WithAlpha(start, data.alphaFromType == AnimationData.AlphaType.Alpha ? data.alphaFrom : start.a);
							to = WithAlpha(start, data.alphaToType == AnimationData.AlphaType.Alpha ? data.alphaTo : start.a);
						}
						containers.Add(new exSpriteColorAnimation(sprites[i], from, to, animationTime, data.ease));
					}
					break;
				case AnimationData.AnimationType.exSpriteFontColor:
				case AnimationData.AnimationType.exSpriteFontAlpha:
					for (int i = 0; i < spriteFonts.Length; i++)
					{
						Color top = startFontTop[i], bot = startFontBot[i];
						Color fromTop, fromBot, toTop, toBot;
						if (data.animationType == AnimationData.AnimationType.exSpriteFontColor)
						{
							bool fromSet = data.fontColorFromType == AnimationData.ColorType.Color;
							bool toSet = data.fontColorToType == AnimationData.ColorType.Color;
							fromTop = fromSet ? data.fontColorFromTop : top;
							fromBot = fromSet ? data.fontColorFromBot : bot;
							toTop = toSet ? data.fontColorToTop : top;
							toBot = toSet ? data.fontColorToBot : bot;
						}
						else
						{
							bool fromSet = data.fontAlphaFromType == AnimationData.AlphaType.Alpha;
							bool toSet = data.fontAlphaToType == AnimationData.AlphaType.Alpha;
							fromTop = WithAlpha(top, fromSet ? data.fontAlphaFromTop : top.a);
							fromBot = WithAlpha(bot, fromSet ? data.fontAlphaFromBot : bot.a);
							toTop = WithAlpha(top, toSet ? data.fontAlphaToTop : top.a);
							toBot = WithAlpha(bot, toSet ? data.fontAlphaToBot : bot.a);
						}
						containers.Add(new exFontColorAnimation(spriteFonts[i], fromTop, fromBot, toTop, toBot, animationTime, data.ease));
					}
					break;
			}
		}
	}

	/// <summary>Screen-edge types are taken as plain local positions here.</summary>
	private Vector3 Position(AnimationData.PositionType type, Vector3 value)
	{
		switch (type)
		{
			case AnimationData.PositionType.CurrentPosition: return startPosition;
			case AnimationData.PositionType.RelativeVector: return startPosition + value;
			default: return value;
		}
	}

	private Vector3 Scale(AnimationData.ScaleType type, Vector3 value)
	{
		switch (type)
		{
			case AnimationData.ScaleType.CurrentScale: return startScale;
			case AnimationData.ScaleType.RelativeScale: return Vector3.Scale(startScale, value);
			default: return value;
		}
	}

	private static Color WithAlpha(Color color, float alpha)
	{
		color.a = alpha;
		return color;
	}
}
