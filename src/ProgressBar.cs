using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ParkingGame.Gameplay;
using ParkingGame.Traffic_v2;
using UnityEngine;

public class ProgressBar : MonoBehaviour 
{	
	public Transform bar;
	public exSpriteAnimation[] stars;
	
	private Vector3 scale = Vector3.one;
	private float[] timeThresholds;
	private int starIndex;
	private float elapsed;
	private float segmentTime;
	private float segmentCurrentTime;
	private float min;
		
	// Use this for initialization
	void Start () 
	{
		GameManager.Instance.LevelLoaded += LevelLoaded;
	}
	
	// Update is called once per frame
	void Update () 
	{
		CalculateScale();	
		AnimateBar();
		CheckStars();
	}
	
	void AnimateBar()
	{
		if (scale != bar.transform.localScale)
			bar.transform.localScale = scale;
	}
	
	void CalculateScale() 
	{
		if (GameManager.Instance.IsGameStarted && timeThresholds != null)
		{
			float fraction = 0.333f;
			// how long it took to reach this point from the start
			elapsed = GameManager.Instance.ElapsedTime + GameManager.Instance.PenaltyTime;
			
			if (starIndex < timeThresholds.Length)
			{
				// where the current star is
				segmentTime = timeThresholds[starIndex];
				
				// subtract the time to the previous star
				if (starIndex > 0)
					segmentTime -= timeThresholds[starIndex - 1];
				// value that shows how much time is left
				segmentCurrentTime = timeThresholds[starIndex] - elapsed;				
				// where the current scale should start
				min = 1f - (starIndex + 1) * fraction;
			}
			// when the time left until the end of same
			// is below the first star timer
			else
			{
				// there is no other star, so, we are setting the
				// target time as the best time
				segmentTime = GameManager.Instance.BestTime - timeThresholds[timeThresholds.Length - 1];
				// same as above
				segmentCurrentTime = GameManager.Instance.BestTime - elapsed;
				
				// there is no other star, make the min 0
				min = 0f;
				// and give the remainder time to this segment
				fraction = 1f - (fraction * timeThresholds.Length);
			}
			
			// Example: with fraction 0.333 and starIndex 0, min is 0.667; halfway through the
			// segment the bar shows 0.667 + 0.5 * 0.333, about 0.83.
			float value = min + (segmentCurrentTime / segmentTime) * fraction;
			scale.x = Mathf.Clamp01(value);
		}	
	}
	
	void CheckStars() 
	{
		// Uses the same elapsed-plus-penalty sum as the bar, so a star fires exactly when its
		// segment has run out. Only one star advances per frame.
		if (GameManager.Instance.IsGameStarted && timeThresholds != null && starIndex < timeThresholds.Length && GameManager.Instance.ElapsedTime + GameManager.Instance.PenaltyTime >= timeThresholds[starIndex])
		{
			// The index is passed by value before the increment, so the coroutine animates the
			// star that was just passed.
			StartCoroutine(AnimateStar(starIndex));
			starIndex++;
		}
	}
	
	IEnumerator AnimateStar(int starIndex) 
	{
		
		yield return StartCoroutine(AnimationContainers.Animator.ScaleToRealTime(stars[starIndex].transform, Vector3.one * 1.2f, 0.25f));
		stars[starIndex].PlayDefault();
		stars[starIndex].transform.localScale = Vector3.one;
	}
	
	void LevelLoaded()
	{
		if (GameManager.Instance.CurrentLevelSettings != null)
		{
			// Only one threshold is built, so only stars[0] is ever animated even if more stars
			// are assigned.
			timeThresholds = new float[] 
			{
				GameManager.Instance.CurrentLevelSettings.TargetTime
			};
			foreach (exSpriteAnimation star in stars)
			   star.SetFrame(star.defaultAnimation.name, 0);
			// Resetting the index and scale lets the bar restart cleanly when a new level loads.
			starIndex = 0;
			scale.x = 1f;
		}
	}
}
