namespace BRANODEX.Params
{
	/// <summary>
	/// Keys that are read from the local parameters file.
	/// </summary>
	public class PMLocalParameters
	{
		/// <summary>
		/// Local parameter to change debug limit values.
		/// </summary>
		public const string DEBUG_LIMIT = "DEBUG_LIMIT";
	}
}
