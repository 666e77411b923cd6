namespace ParkingGame.Achievements
{
	/// <summary>
	/// Reports achievement progress to the platform's game service, which unlocks an achievement reported at
	/// 100 percent, and opens the service's achievements screen.
	/// </summary>
	public static class AchievementManager
	{
		public static void ReportAchievement(string achievementID, float percentComplete)
		{
			PlayGamesAchievements.Report(achievementID, percentComplete);
		}

		public static void ShowAchievements()
		{
			PlayGamesAchievements.ShowAchievements();
		}
	}
}
