/*
 * Toggles the loaded car's blinkers on the side chosen by left, turning the other side off first
 * so only one side blinks at a time.
 */
using UnityEngine;
using ParkingGame.Gameplay;

public class BlinkersCommand : ButtonCommand
{
	public bool left;

	protected override void HandlePressed (Button button)
	{
		if(GameManager.Instance.Vehicle != null)
		{
			Car car = (Car)GameManager.Instance.Vehicle;

			if(left) 
			{
				car.RightBlinkers = false;
				car.LeftBlinkers = !car.LeftBlinkers;
			}
			else
			{
				car.LeftBlinkers = false;
				car.RightBlinkers = !car.RightBlinkers;
			}
		}
	}
}
