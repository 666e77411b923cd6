// Stand-in for the platform's game service (leaderboards): no service is reached. Each board keeps the player's
// best reported score under the data folder (PlayGamesRecords), and showing a board prints what its screen would list.
using System.Linq;
using UnityEngine;

public static class PlayGamesLeaderboards
{
	const string Records = "Leaderboards";

	public static void ReportScore(string leaderboardId, long score)
	{
		Debug.Log("Game service: score " + score + " reported to " + leaderboardId + ", best " + PlayGamesRecords.Format(PlayGamesRecords.Raise(Records, leaderboardId, score)));
	}

	public static void ShowLeaderboard(string leaderboardId)
	{
		float best;
		Debug.Log("Game service leaderboard " + leaderboardId + ": " + (PlayGamesRecords.Load(Records).TryGetValue(leaderboardId, out best) ? PlayGamesRecords.Format(best) : "no score"));
	}

	public static void ShowLeaderboards()
	{
		var boards = PlayGamesRecords.Load(Records);
		Debug.Log("Game service leaderboards: " + (boards.Count == 0 ? "none" : string.Join(", ", boards.Select(b => b.Key + " " + PlayGamesRecords.Format(b.Value)))));
	}
}
