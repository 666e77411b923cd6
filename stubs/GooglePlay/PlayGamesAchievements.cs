// Stand-in for the platform's game service (achievements): no service is reached. It keeps what the game reports
// for this run, unlocks an achievement reported at 100 percent, and prints the achievements screen it would show.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PlayGamesAchievements
{
	static readonly Dictionary<string, float> progress = new Dictionary<string, float>();

	/// <summary>Progress only rises; a report below the one kept is ignored.</summary>
	public static void Report(string achievementId, float percent)
	{
		float kept;
		if (!progress.TryGetValue(achievementId, out kept) || kept < percent)
		{
			progress[achievementId] = Mathf.Clamp(percent, 0f, 100f);
		}
		Debug.Log("Game service: " + Describe(achievementId, progress[achievementId]));
	}

	public static void ShowAchievements()
	{
		Debug.Log("Game service achievements: " + (progress.Count == 0 ? "none" : string.Join(", ", progress.Select(p => Describe(p.Key, p.Value)))));
	}

	static string Describe(string achievementId, float percent)
	{
		return achievementId + (percent >= 100f ? " unlocked" : " " + percent + "%");
	}
}
