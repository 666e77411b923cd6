/*
 * Declares performance classes; None and NONE equal -1, Slow through Fast 0–4.
 */
namespace Performance
{
	public enum DevicePerformanceClass
	{
		None = -1,
		NONE = None,
		Slow,
		Medium_Slow,
		Medium,
		Medium_Fast,
		Fast
	}
}
