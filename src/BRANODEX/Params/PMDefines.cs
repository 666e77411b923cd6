namespace BRANODEX.Params
{
	/// <summary>
	/// Names of defines that switch Plugin Manager features on or off.
	/// </summary>
	public class PMDefines
	{
		/// <summary>
		/// Key for define that checks wether a Plugin Manager prefab exists in scene.
		/// </summary>
		public const string PLUGIN_MANAGER = "PLUGIN_MANAGER";

		/// <summary>
		/// Key for define that forces Plugin Manager to call MonoBehaviour OnGUI methods.
		/// </summary>
		public const string PM_USE_ON_GUI = "PM_USE_ON_GUI";

		/// <summary>
		/// Key for a define that disables crosspromo on IOS devide.
		/// </summary>
		public const string NO_CROSSPROMO = "NO_CROSSPROMO";
		
		/// <summary>
		/// Key for a define that disables interactive icons.
		/// </summary>
		public const string NO_INTERACTIVE_ICONS = "NO_INTERACTIVE_ICONS";
		
		
	}
}
