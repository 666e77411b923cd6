/*
 * Shrinks a bar in proportion to the time left, with its x scale set to TimeLeft divided by
 * BestTime while the game runs. On each level load the bar is hidden for infinite-time levels and
 * reset to full width.
 */
using ParkingGame.Gameplay;
using ParkingGame.Traffic_v2;
using UnityEngine;

public class TimeProgressBar : MonoBehaviour 
{	
	public Transform bar;
	
	private Vector3 scale = Vector3.one; 
	private float segmentTime;
	private float segmentCurrentTime;
	private float min;
	private Color transparent;
	private Color opaque;
	private float scaleValue;
	private static TimeProgressBar instance;
	
	
	/// <summary>
	/// Finds the first TimeProgressBar in the scene on first use and caches it; the result is null
	/// if none is found.
	/// </summary>
	public static TimeProgressBar Instance 
	{
		get 
		{
			if (instance == null) 
			  instance = FindObjectOfType(typeof(TimeProgressBar)) as TimeProgressBar;
			return instance;
		}
	}
	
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
	}
	
	void AnimateBar()
	{
		// The scale is written only when it has changed.
		if (scale != bar.transform.localScale)
			bar.transform.localScale = scale;
	}
	
	void CalculateScale() 
	{
		if (GameManager.Instance.IsGameStarted)
		{
			segmentTime = GameManager.Instance.BestTime;
			
			// value that shows how much time is left
			segmentCurrentTime = GameManager.Instance.TimeLeft;				
			// where the current scale should start
			min = 0f;
			
			// With BestTime 90 and TimeLeft 30, the value is 0.333; min is always 0 here. The
			// clamp below keeps the result between 0 and 1, so more time left than BestTime gives
			// 1 and negative time gives 0.
			scaleValue = min + (segmentCurrentTime / segmentTime);
			
			scale.x = Mathf.Clamp01(scaleValue);
		}	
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
			scale.x = 1f;
			bar.transform.localScale = Vector3.one;
		}
	}
}
