/*
 * Holds a scenery's settings and its serializable elements grouped by string key.
 */
using System.Collections.Generic;

namespace ParkingGame.Levels
{
    public class SceneryData
    {
        public ScenerySettings Settings { get; set; }

        public Dictionary<string, List<LevelElementSerializable>> Elements { get; set; }
    }
}
