using System.Collections.Generic;

namespace ParkingGame.Scoring
{
	/// <summary>
	/// Saved scores of one mode and difficulty: one slot per level, each holding the level's score keyed by vehicle.
	/// </summary>
	public class ScoresData
	{
		public ScoresData()
		{
			this.ModeScores = new List<Dictionary<VehicleType, LevelScoreData>>();
		}

		public List<Dictionary<VehicleType, LevelScoreData>> ModeScores { get; set; }
	}
}
