/*
 * Scenery name plus an untyped parameter map; the nested enum defines a single member.
 */
using System.Collections.Generic;

namespace ParkingGame.Levels
{
    public class ScenerySettings
    {
        public enum LevelParameters
        {
            Param1
        }

        public string Name { get; set; }

        public Dictionary<object, object> SceneryParameters { get; set; }
    }
}
