/*
 * Turns on speed control for the scene's CarController on press. The controller is looked up again
 * after every vehicle load.
 */
using UnityEngine;
using ParkingGame.Gameplay;

public class SpeedControlCommand : ButtonCommand 
{
	private CarController _carController;
		

	protected override void Awake ()
	{
		base.Awake();

		if(GameManager.Instance != null)
		{
			GameManager.Instance.VehicleLoaded += OnVehicleLoaded;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if(GameManager.Instance != null)
		{
			GameManager.Instance.VehicleLoaded -= OnVehicleLoaded;	
		}
			
	}

	private void OnVehicleLoaded()
	{
		// Until a vehicle loads this stays null, and presses then do nothing.
		_carController = FindObjectOfType<CarController>();
	}

	protected override void HandlePressed (Button button)
	{
		if(_carController != null) _carController.SpeedControl = true;
	}
}
