/*
 * Plays the current car's horn sound on each press, and does nothing while no vehicle is loaded.
 */
using UnityEngine;
using ParkingGame.Gameplay;

public class CarHornCommand : ButtonCommand
{
	protected override void HandlePressed (Button button)
	{
		if(GameManager.Instance.Vehicle != null)
		{
			Car car = (Car)GameManager.Instance.Vehicle;
			car.SoundController.CarHornSource.Play();
		}
	}
}
