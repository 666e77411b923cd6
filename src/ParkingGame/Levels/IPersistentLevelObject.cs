using System;

namespace ParkingGame.Levels
{
    /// <summary>
    /// Raised with the object itself and its new state so listeners can persist the state and key
    /// it by ElementGUID.
    /// </summary>
    public delegate void ObjectStateChanged(IPersistentLevelObject persistentObject, object state);

    /// <summary>
    /// Interface for an object persistently stored between scene replays.
    /// </summary>
    public interface IPersistentLevelObject
    {
		/// <summary>
		/// Key that matches a stored state back to this object across scene replays, so it must
		/// stay unique and stable.
		/// </summary>
		string ElementGUID {get;set;}
		/// <summary>
		/// Set object state based on given persisted state. This has to be handled separately as the object might not yet be instantiated.
		/// </summary>
		/// <param name="state">Object that stores the state.</param>
		void SetObjectState(object state);

        /// <summary>
        /// Event dispatched on object state change.
        /// </summary>
        event ObjectStateChanged StateChanged;
    }
}
