/*
 * Shows the achievements view through AchievementManager on press.
 */
using ParkingGame.Achievements;
using UnityEngine;

namespace ParkingGame.Achievements
{
	public class OpenAchievementsCommand : ButtonCommand {

		protected override void HandlePressed (Button button)
		{
			base.HandlePressed (button);

			AchievementManager.ShowAchievements();
				
		}
	}
}
