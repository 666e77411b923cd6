/*
 * Declares a predicate taking an achievement and statistics data, returning bool.
 */
using ParkingGame.Statistics;

namespace ParkingGame.Achievements
{
    public delegate bool CompletionCheckDelegate (Achievement achievement, StatisticsData stats);
}
