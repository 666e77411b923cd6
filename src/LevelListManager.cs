/*
 * Fills the base list with LevelButtons configured from each level's saved score data. A static
 * event is raised once the base list has been built.
 */
using System;
using ParkingGame.GameConfiguration;
using ParkingGame.Scoring;
using IAP;
using UnityEngine;

public class LevelListManager : BaseLevelListManager<LevelButton>
{
	public static event Action LevelListInitialized;

	private void OnLevelListInitialized()
	{
		if (LevelListManager.LevelListInitialized != null)
		{
			LevelListManager.LevelListInitialized();
		}
	}

	protected override void InitList()
	{
		base.InitList();
		// Raised only after base.InitList has finished, so subscribers see a complete list.
		this.OnLevelListInitialized();
	}

	protected override GameObject CreateElement(string name, LevelButton button, LevelScoreData data)
	{
		// State goes first because its setter resets the state children and hides stars for closed
		// levels. LevelName then parses the ID and picks the icon.
		button.State = data.LevelState;
		button.LevelName = name;
		button.Score = data.ScoreBest;
		button.StarCount = data.StarCount;
		button.gameObject.name = name;
		button.Time = data.TimeBest;
		return button.gameObject;
	}
}
