// Stand-in for the platform's game service (achievements): no service is reached. It keeps what the game reports
// under the data folder (PlayGamesRecords), unlocks an achievement reported at 100 percent, and prints the
// achievements screen it would show.
using System.Linq;
using UnityEngine;

public static class PlayGamesAchievements
{
	const string Records = "Achievements";

	/// <summary>Progress only rises; a report below the one kept is ignored.</summary>
	public static void Report(string achievementId, float percent)
	{
		Debug.Log("Game service: " + Describe(achievementId, PlayGamesRecords.Raise(Records, achievementId, Mathf.Clamp(percent, 0f, 100f))));
	}

	public static void ShowAchievements()
	{
		var progress = PlayGamesRecords.Load(Records);
		Debug.Log("Game service achievements: " + (progress.Count == 0 ? "none" : string.Join(", ", progress.Select(p => Describe(p.Key, p.Value)))));
	}

	static string Describe(string achievementId, float percent)
	{
		return achievementId + (percent >= 100f ? " unlocked" : " " + PlayGamesRecords.Format(percent) + "%");
	}
}
