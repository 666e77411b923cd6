/// <summary>
/// Marker for the recorded state of one object (its record buffer and value change trackers), as
/// handed out by IObjectStateRecorder.ObjectState.
/// </summary>
public interface IObjectState
{
}
