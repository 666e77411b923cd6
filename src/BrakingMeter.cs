/*
 * Each frame, once a vehicle exists, sets the braking bar sprite's width to currentValue times
 * 502.
 */
using ParkingGame;
using ParkingGame.Gameplay;
using UnityEngine;

public class BrakingMeter : MonoBehaviour {

	public exSprite brakingBar;
	public float currentValue;
	public bool smooth = true;
	public float smoothTime = 0.15f;
	
	float _smoothValue = 0;

	void Update () 
	{

		if(GameManager.Instance.Vehicle == null)
			return;

		if(brakingBar != null)
			UpdateBar();
	}
	
	void UpdateBar()
	{
		// For example, a currentValue of 0.5 gives a width of 251.
		brakingBar.width = currentValue * 502;
	}

}
