/*
 * Holds one string constant, DEBUG_LIMIT, whose value matches its name.
 */
namespace BRANODEX.Utils
{
    public class PMLocalParameters
    {
        public const string DEBUG_LIMIT = "DEBUG_LIMIT";
    }
}
