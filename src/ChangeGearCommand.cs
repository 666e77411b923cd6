/*
 * Shifts the loaded car one gear per press, up or down by increase; for example, gear 2 is passed
 * to Shift as 3 or 1.
 */
using UnityEngine;
using ParkingGame.Gameplay;

public class ChangeGearCommand : ButtonCommand
{
	public bool increase = true;

	protected override void HandlePressed (Button button)
	{
		if(GameManager.Instance.Vehicle != null)
		{
			Car car = (Car)GameManager.Instance.Vehicle;
			Drivetrain drive = car.Drivetrain;
			drive.Shift( increase ? drive.gear + 1 : drive.gear - 1 );
		}
	}
}
