/// <summary>
/// The platform's leaderboards, through its game service (PlayGamesLeaderboards): each level has a board that
/// gets the score of each finished round.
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
		return true;
	}

	public void ShowLeaderboard()
	{
		PlayGamesLeaderboards.ShowLeaderboards();
	}

	/// <summary>
	/// Board of one level: its ID joins mode, difficulty, vehicle and level name.
	/// </summary>
	public void ShowLeaderboard(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType vehicleType, string levelName)
	{
		PlayGamesLeaderboards.ShowLeaderboard(GetLeaderboardID(gameMode, gameDifficulty, vehicleType, levelName));
	}

	public void ReportScore(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType vehicleType, string levelName, int score)
	{
		PlayGamesLeaderboards.ReportScore(GetLeaderboardID(gameMode, gameDifficulty, vehicleType, levelName), score);
	}

	static string GetLeaderboardID(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType vehicleType, string levelName)
	{
		return gameMode + "_" + gameDifficulty + "_" + vehicleType + "_" + levelName;
	}
}
