namespace BRANODEX.Utils
{
    /// <summary>
    /// A separate platform list from BRANODEX.Platform; the two share no numeric mapping, so never
    /// cast between them.
    /// </summary>
    public enum PlatformEnum
    {
        IOS,
        Android,
        Amazon,
        AppleTV,
        UnityEditor,
        WSA,
        WP8,
        MacOS
    }
}
