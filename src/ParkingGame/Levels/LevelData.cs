/*
 * Holds a level's settings and its serializable elements grouped by string key.
 */
using System.Collections.Generic;

namespace ParkingGame.Levels
{
    public class LevelData
    {
        public LevelSettings Settings { get; set; }

        public Dictionary<string, List<LevelElementSerializable>> Elements { get; set; }
    }
}
