using System;
using UnityEngine;

/// <summary>
/// A countdown shown as a round progress: PlayProgress(time) runs it for time seconds of real time
/// (it keeps running in paused menus) and raises TimePassed at the end. Progress goes from 0 to 1.
/// </summary>
public class RoundProgress : MonoBehaviour
{
	private float duration;
	private float elapsed;
	private bool isRunning;
	private bool isPaused;

	public event Action TimePassed;

	public bool IsRunning
	{
		get { return isRunning; }
	}

	public bool IsPaused
	{
		get { return isPaused; }
	}

	public float Progress
	{
		get { return duration > 0f ? Mathf.Clamp01(elapsed / duration) : 0f; }
	}

	void Update()
	{
		if (!isRunning || isPaused)
		{
			return;
		}
		elapsed += Time.unscaledDeltaTime;
		if (elapsed >= duration)
		{
			isRunning = false;
			if (TimePassed != null) TimePassed();
		}
	}

	public void PlayProgress(float time)
	{
		duration = time;
		elapsed = 0f;
		isPaused = false;
		isRunning = true;
	}

	public void PauseProgress()
	{
		isPaused = true;
	}

	public void UnPauseProgress()
	{
		isPaused = false;
	}

	public void ResetProgress()
	{
		elapsed = 0f;
		isRunning = false;
		isPaused = false;
	}

	public void StopProgress()
	{
		isRunning = false;
		isPaused = false;
	}
}
