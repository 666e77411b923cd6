/*
 * Asks SocialAgent to start its rate-this-app flow after the base press handling.
 */
using ParkingGame;
using PluginAgents;
using UnityEngine;
using UnityEngine.UI;
using ParkingGame.Scoring;

public class RateThisAppCommand : ButtonCommand
{
	protected override void HandlePressed (Button button)
	{
		base.HandlePressed(button);

		PluginAgents.SocialAgent.RateThisApp();
	}
}
