/*
 * Holds the key string PM_LOG_LEVEL, whose value equals its name.
 */
namespace BRANODEX.Utils
{
    public class PMPlistKeys
    {
        public const string PM_LOG_LEVEL = "PM_LOG_LEVEL";
    }
}
