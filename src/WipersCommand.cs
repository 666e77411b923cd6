/*
 * Toggles the loaded car's wipers on each press and turns the button half a turn around Z to show
 * the change.
 */
using UnityEngine;
using ParkingGame.Gameplay;

public class WipersCommand : ButtonCommand 
{
    private Car _car;


	// Use this for initialization
	void Start () {
		// _car is set only when a vehicle loads, so a press needs a loaded vehicle first.
		GameManager.Instance.VehicleLoaded += Init;
	}

	void Init ()
	{
		_car = (Car) GameManager.Instance.Vehicle;
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy();
		if (GameManager.Instance != null)
		{
			GameManager.Instance.VehicleLoaded -= Init;
		}
	}

	protected override void HandlePressed (Button button)
    {
	    _car.Wipers = !_car.Wipers;

	    // Two presses add up to 360 degrees, bringing the button back to its starting angle.
	    transform.Rotate(0, 0, 180);
	}
}
