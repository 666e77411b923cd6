/*
 * Pairs an object GUID string with its untyped saved state.
 */
using System;

namespace ParkingGame.Levels
{
    [Serializable]
    public class PersistentObjectState
    {
        public string ObjectGUID { get; set; }

        public object ObjectState { get; set; }

    }
}
