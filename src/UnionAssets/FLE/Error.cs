/*
 * Declares two event handler delegates, one parameterless and one taking a CEvent.
 */
namespace UnionAssets.FLE{
	public delegate void EventHandlerFunction();
	public delegate void DataEventHandlerFunction(CEvent e);

}
