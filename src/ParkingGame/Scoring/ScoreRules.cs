/*
 * Converts between a ScoresData's per-mode dictionaries and a flat list with one LevelScoreData
 * per mode, where list position k matches ModeScores[k]. ExtractScores takes the first value of
 * each dictionary. ApplyScores writes each list item back under that dictionary's first key, or
 * under the given vehicle type when the dictionary is empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace ParkingGame.Scoring
{
    public class ScoreRules
    {
        public static List<LevelScoreData> ExtractScores(VehicleType vehicleType, ScoresData loadedScores)
        {
            var result = new List<LevelScoreData>();

            if (loadedScores != null && loadedScores.ModeScores != null)
            {
                for (int k = 0; k < loadedScores.ModeScores.Count; k++)
                {
                    if (loadedScores.ModeScores[k] == null || loadedScores.ModeScores[k].Count == 0)
                    {
                        // A null or empty mode still adds an entry, so list indices stay aligned
                        // with ModeScores.
                        result.Add(new LevelScoreData());
                    }
                    else
                    {
                        result.Add(loadedScores.ModeScores[k].Values.First());
                    }
                }

            }

            return result;
        }

        public static void ApplyScores(VehicleType vehicleType, List<LevelScoreData> savedScores, ref ScoresData scores)
        {
            // Driven by savedScores.Count, so savedScores must not hold more items than
            // ModeScores.
            for (int k = 0; k < savedScores.Count; k++)
            {
                if (scores.ModeScores[k].Count > 0)
                {
                    scores.ModeScores[k][scores.ModeScores[k].Keys.First()] = savedScores[k];
                }
                else
                {
                    scores.ModeScores[k][vehicleType] = savedScores[k];
                }
            }
        }

        public static VehicleType[] GetVehiclesForLevelUnlock(VehicleType vehicleType)
        {
            return (VehicleType[])System.Enum.GetValues(typeof(VehicleType)) ;
        }

    }
}
