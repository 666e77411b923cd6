/*
 * Records one level result: first-play and highscore flags, stars and score, plus the level,
 * difficulty and vehicle played.
 */
namespace ParkingGame.Statistics
{
    public class LevelHistoryData
    {
        public bool PlayedFirstTime { get; set; }
        public bool WasHighscore { get; set; }

        public int StarCount { get; set; }
        public int Score { get; set; }

        public string LevelName { get; set; }
        public GameDifficulty GameDifficulty { get; set; }

        public VehicleType Vehicle { get; set; }
    }
}
