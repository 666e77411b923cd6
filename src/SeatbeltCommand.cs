/*
 * Fastens the loaded car's seatbelts on press. It grants one seatbelt comfort point unless that
 * bonus was already granted.
 */
using UnityEngine;
using ParkingGame.Gameplay;
using ParkingGame.Scoring;

public class SeatbeltCommand : ButtonCommand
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
	    // Belts that are already fastened are left alone, so repeated presses add no points.
	    if (!_car.Seatbelts)
		{
			if(!ComfortPoints.Instance.SeatbeltBonusGranted)
			{
				ComfortPoints.Instance.IncreasePoints(ComfortPoints.ComfortPointsType.Seatbelt, 1);
			}
			_car.Seatbelts = true;
		}
	}
}
