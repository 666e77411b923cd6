/*
 * Sets the game mode through the base command, then asks CustomPluginAgent to try an immediate
 * launch.
 */
using UnityEngine;
using ParkingGame;
using PluginAgents;

public class SetGameModeAndTryStartGameCommand : SetGameModeCommand
{
	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

		CustomPluginAgent.TryImmediateLaunch();
	}
}
