using UnityEngine;
using ParkingGame.Statistics;

namespace ParkingGame.Achievements
{
    public class Achievement
    {
        public AchievementName name;
        public bool wasAchieved = false;
        public object completionConditionParameter;
        private CompletionCheckDelegate completionChecker;
        /// <summary>
        /// With name "x" the identifier is "achievement_x".
        /// </summary>
        private readonly string achievementPrefix = "achievement_";

        /// <summary>
        /// Without a checker, WasAchievementCompleted always returns false.
        /// </summary>
        public Achievement(AchievementName name)
        {
            this.name = name;
        }

        public Achievement(AchievementName name, int completionParam) : this(name, completionParam, null)
        {
        }

        public Achievement(AchievementName name, object completionParam, CompletionCheckDelegate completionChecker)
        {
            this.name = name;
            this.completionConditionParameter = completionParam;
            this.completionChecker = completionChecker;
        }

        /// <summary>
        /// Gets the achievement identifier.
        /// </summary>
        /// <returns> The achievement prefix + achievement.name</returns>
        public string GetAchievementID()
        {
            return achievementPrefix + name;
        }

        /// <summary>
        /// Returns if an achievement has reached the condition to be completed
        /// </summary>
        /// <param name="stats">StatisticsData stats to use as a reference for the achievement completion</param>
        public bool WasAchievementCompleted(StatisticsData stats)
        {
            // Achievements built without a checker are never completed by statistics; wasAchieved
            // is not changed here.
            if (completionChecker != null)
            {
                return completionChecker(this, stats);
            }
            return false;
        }
    }
}
