/*
 * Uppercase text values used for true and false settings.
 */
namespace BRANODEX.Params
{
	public class PMPlistValues
	{
		public const string TRUE = "TRUE";
		public const string FALSE = "FALSE";
	}
}
