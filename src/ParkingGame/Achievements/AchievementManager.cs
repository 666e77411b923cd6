using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Achievements
{
	/// <summary>
	/// Reports achievement progress to the platform's game service. With none present, progress is kept here
	/// (highest percentage per achievement ID) and the achievements screen is only logged.
	/// </summary>
	public static class AchievementManager
	{
		private static readonly Dictionary<string, float> progress = new Dictionary<string, float>();

		public static IDictionary<string, float> Progress
		{
			get { return progress; }
		}

		public static void ReportAchievement(string achievementID, float percentComplete)
		{
			float reported;
			if (!progress.TryGetValue(achievementID, out reported) || percentComplete > reported)
			{
				progress[achievementID] = Mathf.Clamp(percentComplete, 0f, 100f);
			}
		}

		public static void ShowAchievements()
		{
			Debug.Log("Achievements: " + progress.Count + " reported");
		}
	}
}
