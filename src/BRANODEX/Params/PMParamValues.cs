/*
 * String codes for the nine onscreen counter positions, a three by three grid of top, middle and
 * bottom rows by left, center and right columns.
 */
namespace BRANODEX.Params
{
	public class PMParamValues
	{
		public class PM_COUNTER_POS
		{
			public const string TOP_LEFT = "TLEFT";
			public const string TOP_CENTER = "TCENTER";
			public const string TOP_RIGHT = "TRIGHT";
						
			public const string MIDDLE_LEFT = "MLEFT";
			public const string MIDDLE_CENTER = "MCENTER";
			public const string MIDDLE_RIGHT = "MRIGHT";
						
			public const string BOTTOM_LEFT = "BLEFT";
			public const string BOTTOM_CENTER = "BCENTER";
			public const string BOTTOM_RIGHT = "BRIGHT";
		}
	}
}
