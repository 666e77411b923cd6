namespace BRANODEX.Params
{
	/// <summary>
	/// Remote parameter keys that control the counters and the tester interface.
	/// </summary>
	public class PMRemoteParameters
	{
		/// <summary>
		/// Remote parameter to show or hide FPS counter.
		/// </summary>
		public const string PM_SHOW_FPS = "PM_SHOW_FPS";

		/// <summary>
		/// Remote parameter to control FPS Counter frequency.
		/// </summary>
		public const string PM_FPS_FRQ = "PM_FPS_FRQ";

		/// <summary>
		/// Remote parameter to control FPS Counter onscreen position.
		/// </summary>
		public const string PM_FPS_POS = "PM_FPS_POS";

		/// <summary>
		/// Remote parameter to show or hide Memory Counter.
		/// </summary>
		public const string PM_MEM_COUNTER_SHOW = "PM_MEM_COUNTER_SHOW";

		/// <summary>
		/// Remote parameter to control Memory Counter onscreen position.
		/// </summary>
		public const string PM_MEM_COUNTER_POS = "PM_MEM_COUNTER_POS";

		/// <summary>
		/// Remote parameter to show Plugin Manager Tester GUI.
		/// </summary>
		public const string PM_TESTER_GUI_ON = "PM_TESTER_GUI_ON";

		public const string PM_MG_FIRST_BANNER_ANIM = "PM_MG_FIRST_BANNER_ANIM";
	}
}
