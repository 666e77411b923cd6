/*
 * Writes the inspector-chosen vehicle type into the shared level settings on press.
 */
using UnityEngine;
using ParkingGame;
using ParkingGame.Scoring;

public class SetVehicleTypeCommand : ButtonCommand 
{
    public VehicleType vehicleType;

    protected override void HandlePressed(Button button)
    {
        base.HandlePressed(button);

        Settings.GameSettings.Instance.levelSettings.VehicleType = vehicleType;
    }
}
