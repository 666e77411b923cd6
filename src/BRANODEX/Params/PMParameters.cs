/*
 * Names of three parameters: debug switch, log level and auto login.
 */
namespace BRANODEX.Params
{
	public class PMParameters
	{
		public const string PM_DEBUG_ON = "PM_DEBUG_ON";
			
		public const string PM_LOG_LEVEL = "PM_LOG_LEVEL";

		public const string PM_GPGS_AUTO_LOGIN = "PM_GPGS_AUTO_LOGIN";
	}
}
