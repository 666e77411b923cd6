using System;
using System.Collections;
using UnityEngine;

namespace ParkingGame.Gameplay
{
	/// <summary>
	/// The resume countdown shown before a paused round goes on. Counts in real time, as the game clock is stopped
	/// while paused.
	/// </summary>
	public class MessageManager : MonoBehaviour
	{
		public float countDownTime = 3f;

		/// <summary>
		/// Shows the whole seconds left while the countdown runs.
		/// </summary>
		public exSpriteFont number;

		public event Action CountdownFinished;
		public event Action CountdownCanceled;

		private static MessageManager instance;

		public static MessageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<MessageManager>();
				}
				return instance;
			}
		}

		public bool CountDownRunning { get; private set; }

		public void PlayCountDown()
		{
			StopCoroutine("CountDown");
			StartCoroutine("CountDown");
		}

		/// <summary>
		/// Cancels a running countdown; does nothing when none runs.
		/// </summary>
		public void StopCountDown()
		{
			if (!CountDownRunning)
			{
				return;
			}
			StopCoroutine("CountDown");
			ShowNumber(string.Empty);
			CountDownRunning = false;
			if (CountdownCanceled != null)
			{
				CountdownCanceled();
			}
		}

		private IEnumerator CountDown()
		{
			CountDownRunning = true;
			float end = Time.realtimeSinceStartup + countDownTime;
			while (Time.realtimeSinceStartup < end)
			{
				ShowNumber(Mathf.CeilToInt(end - Time.realtimeSinceStartup).ToString());
				yield return null;
			}
			ShowNumber(string.Empty);
			CountDownRunning = false;
			if (CountdownFinished != null)
			{
				CountdownFinished();
			}
		}

		private void ShowNumber(string text)
		{
			if (number != null)
			{
				number.text = text;
			}
		}

		private void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
