/*
 * PlayerPrefs key names for the loaded campaign and two start configuration test flags.
 */
namespace BRANODEX.Params
{
	public class PMPrefsKeys
	{
		public const string PMLoadedCampaign = "PMLoadedCampaign";

		public const string PM_NEW_START_CNF_FOR_TEST = "PM_NEW_START_CNF_FOR_TEST";
		public const string PM_NEW_SINGLE_START_CNF_FOR_TEST = "PM_NEW_SINGLE_START_CNF_FOR_TEST";
	}
}
