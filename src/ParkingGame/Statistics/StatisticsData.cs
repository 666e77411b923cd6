namespace ParkingGame.Statistics
{
	/// <summary>
	/// The player's statistics that achievement checks are made against.
	/// </summary>
	public class StatisticsData
	{
	}
}
