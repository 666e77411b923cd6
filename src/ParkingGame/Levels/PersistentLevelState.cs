/*
 * Serializable list of saved per-object states for a level.
 */
using System;
using System.Collections.Generic;

namespace ParkingGame.Levels
{
    [Serializable]
    public class PersistentLevelState
    {
        public List<PersistentObjectState> ObjectsState { get; set; }
    }
}
