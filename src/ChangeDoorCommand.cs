/*
 * Toggles the door state on each accepted press, adjusts comfort points, and then hides its own
 * game object.
 */
using UnityEngine;
using ParkingGame.Gameplay;
using ParkingGame.Scoring;

public class ChangeDoorCommand : ButtonCommand {

    public bool DoorsOpened {
        get;
        set;
    }

    protected override void HandlePressed (Button button) {
 
        if (DoorsOpened) {
            DoorsOpened = false;

            ComfortPoints.Instance.IncreasePoints(ComfortPoints.ComfortPointsType.Doors, 1.0f);
  
        }
        else {

            DoorsOpened = true;
            // A negative value means the stop is late. At 2 seconds late, time is -2 and 2
            // waypoint points are deducted; being on time or early awards 1.
            float time = ComfortPoints.Instance.NextBusStopTime - GameManager.Instance.ElapsedTime;

            if (time < 0) {
                ComfortPoints.Instance.DecreasePoints(ComfortPoints.ComfortPointsType.Waypoint, time * (-1f));
            } else {
                ComfortPoints.Instance.IncreasePoints(ComfortPoints.ComfortPointsType.Waypoint, 1.0f);
            }

            ComfortPoints.Instance.StartBussStopCutscene();

        }

        gameObject.SetActive(false);

    }
}
