/*
 * Converts the vehicle's Velocity to km/h with unitToKm each frame, optionally smoothed by
 * SmoothDamp over smoothTime. It then turns the dial arrow and prints the speed as a whole number.
 */
using UnityEngine;
using System;
using ParkingGame.Gameplay;
using ParkingGame.Traffic_v2;

public class SpeedMeter : MonoBehaviour {
	public Transform diskArrow;
	public exSpriteFont speedValue;
	public float maxSpeedOnMeter = 120;
	public float currentSpeed;
	public bool smooth = true;
	public float smoothTime = 0.15f;
	
	private float _smoothValue;
	
	void Update () {
		if(GameManager.Instance.Vehicle == null){ return; }		
				
		if(diskArrow!=null){
			currentSpeed = smooth ? Mathf.SmoothDamp(currentSpeed, GameManager.Instance.unitToKm * GameManager.Instance.Vehicle.Velocity, ref _smoothValue, smoothTime) : GameManager.Instance.unitToKm * GameManager.Instance.Vehicle.Velocity;
			UpdateArrow();
			UpdateSpeedValue();
		}
	}
	
	void UpdateArrow(){
		// Range gets speed limits 0 to maxSpeedOnMeter and angle limits 0 to 180; its result is
		// negated for the z angle.
		diskArrow.localEulerAngles = new Vector3(0, 0, -1*(TrafficUtils.Range(0f, maxSpeedOnMeter, 0f, 180f, currentSpeed)));
	}
	
	void UpdateSpeedValue(){
		// The cast truncates, so 59.9 shows as 59.
		speedValue.text = (int)(currentSpeed) + "\nKM/H";
	}
}
