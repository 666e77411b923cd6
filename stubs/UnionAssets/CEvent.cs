// Stand-in for UnionAssets (Unity plugin event framework, FLE): CEvent, the data passed to event handlers.
namespace UnionAssets.FLE
{
    /// <summary>An event as handed to a DataEventHandlerFunction.</summary>
    public class CEvent
    {
    }
}
