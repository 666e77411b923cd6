/*
 * When pressed, notifies the mission description that it closed, runs the base close handling,
 * then unpauses the level.
 */
using UnityEngine;
using UnityEngine.UI;
using ParkingGame.Gameplay;

public class CloseMenuMissionDescription : CloseMenuCommand
{
    protected override void HandlePressed(Button button)
    {
        StoryMissionDecription.Instance.OnMissionDescriptionClosed();
        base.HandlePressed(button);
        GameManager.Instance.PauseLevel(false);
    }
}
