/*
 * Drives a time bar with one star marking the level's target time. The bar shrinks from full to
 * half by the target time, then to zero by BestTime. When less than starWarningTime remains before
 * the target, the star animates and its highlight pulses. Once the target has passed, the warning
 * stops and the highlight fades out. LevelLoaded resets all of this state, then places the star at
 * the bar's right edge.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ParkingGame.Gameplay;
using ParkingGame.Traffic_v2;
using UnityEngine;

public class ProgressBarSteady : MonoBehaviour 
{	
	public Transform bar;
	public exSpriteAnimation star;
	public float starWarningTime = 4f;
	public exSprite starHighlight;
	
	private Vector3 scale = Vector3.one; 
	private GameObjectAnimation starAnimation;
	private float baseAnimationTime;
	private float targetTime;
	private Color transparent;
	private Color opaque;
	private bool isWarning;
	private bool isDisabling;
	private static ProgressBarSteady instance;
	
	/// <summary>
	/// Finds the first ProgressBarSteady in the scene on first use and caches it; the result is
	/// null if none is found.
	/// </summary>
	public static ProgressBarSteady Instance 
	{
		get 
		{
			if (instance == null) 
			  instance = FindObjectOfType(typeof(ProgressBarSteady)) as ProgressBarSteady;
			return instance;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		GameManager.Instance.LevelLoaded += LevelLoaded;
		
		// Keeps the highlight's color at alpha 1 as opaque and at alpha 0 as transparent, and
		// starts the highlight hidden.
		opaque = starHighlight.color;
		transparent = opaque;
		transparent.a = 0f;
		starHighlight.color = transparent;
		opaque.a = 1f;
		starAnimation = star.GetComponent<GameObjectAnimation>();
		// The original duration is stored once, so each level load halves this base rather than an
		// already halved time.
		baseAnimationTime = starAnimation.animationTime;
	}
	
	// Update is called once per frame
	void Update () 
	{
		CalculateScale();	
		AnimateBar();
		CheckStar();
	}
	
	void AnimateBar()
	{
		if (scale != bar.transform.localScale)
			bar.transform.localScale = scale;
	}
	
	void CalculateScale() 
	{
		if (GameManager.Instance.IsGameStarted)
		{
			float fraction = 1f / 2f;
			// how long it took to reach this point from the start
			float elapsed = GameManager.Instance.ElapsedTime + GameManager.Instance.PenaltyTime;
			
			float segmentTime;
			float segmentCurrentTime;
			float min;
			float segment = targetTime;
			
			// Before the target the bar spans 1 to 0.5, and after it 0.5 to 0. With target 60 and
			// elapsed 15, the value is 0.5 + 45/60 × 0.5 = 0.875. With BestTime 90 and elapsed 75,
			// it is 0 + 15/30 × 0.5 = 0.25. At elapsed 60 both branches give 0.5.
			if (elapsed < segment)
			{				
				// where the current star is
				segmentTime = segment;
				// value that shows how much time is left
				segmentCurrentTime = segment - elapsed;				
				// where the current scale should start
				min = 1f / 2f;
			}
			else
			{
				// there is no other star, so, we are setting the
				// target time as the best time
				segmentTime = GameManager.Instance.BestTime - segment;
				// same as above
				segmentCurrentTime = GameManager.Instance.BestTime - elapsed;
				// there is no other star, make the min 0
				min = 0f;
			}
			
			float value = min + (segmentCurrentTime / segmentTime) * fraction;
			scale.x = Mathf.Clamp01(value);
		}	
	}
	
	void CheckStar() 
	{
		if (GameManager.Instance.IsGameStarted)
		{
			// Progress here comes from BestTime minus TimeLeft, not from elapsed plus penalty time
			// as in CalculateScale.
			float bestElapsed = GameManager.Instance.BestTime - GameManager.Instance.TimeLeft;
			// isDisabling lets this run once per level; StopAllCoroutines ends the pulsing
			// highlight before the fade starts.
			if (bestElapsed >= targetTime && !isDisabling)
			{
				StopAllCoroutines();
				starAnimation.Stop();
				isWarning = false;
				StartCoroutine(StopHighlightSmooth());
				isDisabling = true;
			}
			else if (targetTime - bestElapsed < starWarningTime && !isWarning && !isDisabling)
			{
				isWarning = true;
				AnimateStarWarning();
			}
		}

	}
	
	IEnumerator StopHighlightSmooth() 
	{
		yield return StartCoroutine(AnimationContainers.Animator.LerpExSpriteToColor(starHighlight, transparent, 0.25f));
		star.SetFrame(star.defaultAnimation.name, 0);
	}
	
	IEnumerator AnimateStartHighlight() 
	{
		Color current = opaque;
		
		// Fades the highlight toward opaque, then toward transparent, in 0.5-second steps for as
		// long as isWarning is set.
		while (isWarning)
		{
			yield return StartCoroutine(AnimationContainers.Animator.LerpExSpriteToColor(starHighlight, current, 0.5f));
			
			if (current == opaque)
				current = transparent;
			else 
				current = opaque;
		}
		starHighlight.color = transparent;
	}
		
	void AnimateStarWarning() 
	{
		starAnimation.Play(starAnimation.animationTime * 0.5f);
		StartCoroutine(AnimateStartHighlight());
	}
	
	void LevelLoaded()
	{
		if (GameManager.Instance.IsInfiniteTime)
			gameObject.SetActive(false);
		else
			gameObject.SetActive(true);
			
		if (GameManager.Instance.CurrentLevelSettings != null)
		{
			StopAllCoroutines();
			starAnimation.Stop();
            // Sets the animation time to half of its original value on every level load.
            starAnimation.SetAnimationTime(baseAnimationTime * 0.5f);
			star.SetFrame(star.defaultAnimation.name, 1);
			starHighlight.color = transparent;
			targetTime = GameManager.Instance.CurrentLevelSettings.TargetTime;
			
			// A negative target time hides the bar, but the reset below still runs.
			if (targetTime < 0)
				gameObject.SetActive(false);
			scale.x = 1f;
			bar.transform.localScale = Vector3.one;
			
			isWarning = false;
			isDisabling = false;
			 
			PlaceStar();
		}
	}
	
	void PlaceStar() 
	{	
		Vector3 starPos = star.transform.position;
		// Half the width of the renderer's bounds is added to the bar's center, putting the star
		// on its right edge; this runs after the bar is reset to full scale.
		starPos.x = bar.transform.position.x + bar.GetComponent<Renderer>().bounds.extents.x;
		star.transform.position = starPos;
	}
}
