using System;

namespace ParkingGame.Scoring
{
    /// <summary>
    /// Serializable so a level's best result can travel inside the save data; a fresh instance
    /// holds default values.
    /// </summary>
    [Serializable]
    public class LevelScoreData
    {
        public LevelState LevelState { get; set; }
        public int ScoreBest { get; set; }
        public int StarCount { get; set; }
        public float TimeBest { get; set; }

        /// <summary>
        /// The level states under the name some callers use.
        /// </summary>
        public static class State
        {
            public const global::LevelState Locked = global::LevelState.Locked;
        }
    }
}
