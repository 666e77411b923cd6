/*
 * Holds distance totals for one vehicle type, and the constructor starts the overall, reverse and
 * clean distances at zero.
 */
namespace ParkingGame.Statistics
{
    public class VehicleStats
    {
        public VehicleStats()
        {
            Distance = 0;
            DistanceReverse = 0;
            DistanceClean = 0;
        }

        public VehicleType VehicleType { get; set; }

        public float Distance { get; set; }
        public float DistanceReverse { get; set; }
        public float DistanceClean { get; set; }
    }
}
