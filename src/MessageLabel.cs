using System;
using UnityEngine;

/// <summary>
/// One pooled on-screen message of MessageDisplayManager: placed at the message position, the text
/// fades in over the animation time, stays for the duration and fades out again; then AnimationFinished
/// gives the message back. Stopping a running message finishes it at once. The style sets the text
/// color and shows its icon (icons are indexed by MessageIcon).
/// </summary>
public class MessageLabel : MonoBehaviour
{
	public exSpriteFont font;
	public GameObject[] icons = new GameObject[0];

	public event Action<MessageDisplayManager.Message> AnimationFinished;

	private MessageDisplayManager.Message message;
	private Color color = Color.white;
	private float duration;
	private float animationTime;
	private float time;

	private void Awake()
	{
		font.enabled = false;
	}

	public void StartAnimation(float duration, float textAnimationTime, MessageDisplayManager.Message msg)
	{
		message = msg;
		this.duration = duration;
		animationTime = textAnimationTime;
		time = 0f;
		transform.position = msg.position;
		font.text = msg.text;
		font.enabled = true;
		SetAlpha(0f);
	}

	public void StopAnimation()
	{
		if (message == null)
		{
			return;
		}
		MessageDisplayManager.Message finished = message;
		message = null;
		font.enabled = false;
		HideAllIcons();
		if (AnimationFinished != null)
		{
			AnimationFinished(finished);
		}
	}

	public void HideAllIcons()
	{
		foreach (GameObject icon in icons)
		{
			icon.SetActive(false);
		}
	}

	public void ApplyStyle(MessageStyle style)
	{
		color = style.color;
		HideAllIcons();
		if (style.icon != MessageIcon.None && (int)style.icon < icons.Length)
		{
			icons[(int)style.icon].SetActive(true);
		}
	}

	private void Update()
	{
		if (message == null)
		{
			return;
		}
		time += Time.deltaTime;
		if (time >= duration + animationTime * 2f)
		{
			StopAnimation();
			return;
		}
		// Fades in over the animation time, out over the last one.
		float fadeIn = animationTime > 0f ? time / animationTime : 1f;
		float fadeOut = animationTime > 0f ? (duration + animationTime * 2f - time) / animationTime : 1f;
		SetAlpha(Mathf.Clamp01(Mathf.Min(fadeIn, fadeOut)));
	}

	private void SetAlpha(float alpha)
	{
		Color faded = color;
		faded.a *= alpha;
		font.topColor = faded;
		font.botColor = faded;
	}
}
