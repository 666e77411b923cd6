/*
 * Declares platform identifiers; Unknown is 0, the default for unset fields.
 */
namespace BRANODEX
{
    public enum Platform
    {
        Unknown,
        iOS,
        tvOS,
        Android,
        Amazon,
        Windows,
        WebPlayer
    }
}
