/*
 * Switch button whose state, stored as a pref, turns the player's manual reverse on or off. It is
 * applied on each toggle and on each level load.
 */
using ParkingGame;
using ParkingGame.Achievements;
using ParkingGame.Scoring;
using PluginAgents;
using UnityEngine;
using UnitySceneManager = ParkingGame.Gameplay.UnitySceneManager;

public class GearshiftButtonCommand : PrefSwitchButtonCommand
{
    protected override void SetValue(bool val)
    {
        PlayerInput.Instance.ManualReverse = val;
    }
}
