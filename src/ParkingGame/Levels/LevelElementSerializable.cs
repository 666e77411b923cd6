/*
 * Describes one level element by its transform and a loosely typed parameter map; the constructor
 * fills both, so neither starts as null.
 */
using System.Collections.Generic;

namespace ParkingGame.Levels
{
    public class LevelElementSerializable
    {
        public LevelElementSerializable()
        {
            this.TransformValue = new TransformValue();
            this.ElementParameters = new Dictionary<object, object>();
        }

        public TransformValue TransformValue { get; set; }

        public Dictionary<object, object> ElementParameters { get; set; }
    }
}
