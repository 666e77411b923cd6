/*
 * Holds the uppercase strings TRUE and FALSE as named constants.
 */
namespace BRANODEX.Utils
{
    public class PMPlistValues
    {
        public const string TRUE = "TRUE";
        public const string FALSE = "FALSE";
    }
}
