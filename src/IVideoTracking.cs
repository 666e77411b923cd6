/// <summary>
/// Video ad lifecycle events for tracking. A request carries two strings; cached, failed, clicked
/// and displayed each carry one.
/// </summary>
public interface IVideoTracking
{
    event AdActionDoubleString GetVideoRequestEvent;
    event AdActionString VideoCachedSuccessfulEvent;
    event AdActionString VideoCachedFailEvent;
    event AdActionString VideoClickEvent;
    event AdActionString VideoDisplayEvent;
}
