/*
 * On press, builds the first achievement, logs its name and ID, and reports that ID to
 * AchievementManager with a progress value of 100.
 */
using ParkingGame.Achievements;
using UnityEngine;

namespace ParkingGame.Achievements
{
	public class RegisterAchievementCommand : ButtonCommand {

		protected override void HandlePressed (Button button)
		{
			base.HandlePressed (button);

            // The second argument goes to the Achievement constructor as is.
            var achievement = new Achievement(AchievementName.Achievement01, 20000);
			Debug.Log("======ACH " + achievement.name + " for (achievement plist ID: " + achievement.GetAchievementID() + ")");
            AchievementManager.ReportAchievement(achievement.GetAchievementID(), 100f);

		}
	}
}
