using UnityEngine;

/// <summary>
/// Used to store state of checkpoints
/// </summary>
public class CheckpointState : IObjectState
{
	/// <summary>
	/// Records changes to the enabled flag over time so it can be restored along with the change
	/// time below.
	/// </summary>
	public ValueChangeTracker<bool> scriptEnabledChanges;
	public float waypointChangeTime;
}
