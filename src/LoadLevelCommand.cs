/*
 * Opens the Loading menu, then starts loading the scene named by levelName.
 */
using ParkingGame.Levels;
using UnityEngine;

public class LoadLevelCommand : ButtonCommand
{
	public string levelName;

	protected override void HandlePressed (Button button)
	{
		base.HandlePressed (button);
		MenuManager.Instance.OpenMenu("Loading", false);

		LevelLoader.LoadLevel(levelName);
	}
}
