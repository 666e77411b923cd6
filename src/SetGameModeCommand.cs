/*
 * Writes the inspector-chosen game mode into the shared level settings on press.
 */
using UnityEngine;
using ParkingGame;
using ParkingGame.Scoring;
using Settings;

public class SetGameModeCommand : ButtonCommand 
{
	public GameMode gameMode;

	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);

		GameSettings.Instance.levelSettings.GameMode = gameMode;
	}
}
