/*
 * Holds two key strings, each valued the same as its constant name.
 */
namespace BRANODEX.Utils
{
    public class PMPrefsKeys
    {
        public const string PM_NEW_START_CNF_FOR_TEST = "PM_NEW_START_CNF_FOR_TEST";
        public const string PM_NEW_SINGLE_START_CNF_FOR_TEST = "PM_NEW_SINGLE_START_CNF_FOR_TEST";
    }
}
