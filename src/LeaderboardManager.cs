using UnityEngine;

/// <summary>
/// Opens the platform's leaderboards. No leaderboard service is present in this build, so none is available
/// and a request to show one is only logged.
/// </summary>
public class LeaderboardManager
{
	private static LeaderboardManager instance;

	public static LeaderboardManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LeaderboardManager();
			}
			return instance;
		}
	}

	public bool IsLeaderboardsAvailable()
	{
		return false;
	}

	public void ShowLeaderboard()
	{
		Debug.Log("Leaderboards are not available");
	}

	/// <summary>
	/// Board of one level: its ID joins mode, difficulty, vehicle and level name.
	/// </summary>
	public void ShowLeaderboard(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType vehicleType, string levelName)
	{
		Debug.Log("Leaderboard " + gameMode + "_" + gameDifficulty + "_" + vehicleType + "_" + levelName + " is not available");
	}
}
