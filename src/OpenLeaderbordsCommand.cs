/*
 * Opens the leaderboard view on press without passing any mode, difficulty, vehicle or level.
 */
using UnityEngine;
using UnityEngine.UI;
using PluginAgents;
using ParkingGame.Scoring;
using Settings;

public class OpenLeaderbordsCommand : ButtonCommand
{
	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

		LeaderboardManager.Instance.ShowLeaderboard();
	}
}
