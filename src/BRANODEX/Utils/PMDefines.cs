/*
 * String constants whose values exactly match their own names, grouped in one class as shared
 * keys.
 */
namespace BRANODEX.Utils
{
    public class PMDefines
    {
        public const string PM_USE_ON_GUI = "PM_USE_ON_GUI";

        public const string NO_CROSSPROMO = "NO_CROSSPROMO";

        public const string NO_INTERACTIVE_ICONS = "NO_INTERACTIVE_ICONS";
    }
}
