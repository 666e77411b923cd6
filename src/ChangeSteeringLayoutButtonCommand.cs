/*
 * Steps a linked EnablingStateControll one state up or down on each press, with the direction
 * picked in the inspector.
 */
using UnityEngine;
using ParkingGame;
using ParkingGame.Scoring;
using PluginAgents;
using UnitySceneManager = ParkingGame.Gameplay.UnitySceneManager;

public class ChangeSteeringLayoutButtonCommand : ButtonCommand
{
    public enum ChangeDirection { Increase, Decrease }

    /// <summary>
    /// Must be assigned in the inspector, because every press uses it without a null check.
    /// </summary>
    public EnablingStateControll steeringControll;
    public ChangeDirection direction;

    protected override void HandlePressed(Button button)
    {
        base.HandlePressed(button);

        // Only the two enum values are handled, and each maps to one state step.
        switch (direction)
        {
            case ChangeDirection.Increase:

                steeringControll.IncreaseState();

                break;

            case ChangeDirection.Decrease:

                steeringControll.DecreaseState();

                break;
        }
    }
}
