/*
 * Build type tag with NONE as zero, then development and release.
 */
namespace BuildVersionInfo
{
    public enum BuildInfoType
    {
        NONE = 0,
        DEVELOPMENT = 1,
        RELEASE = 2
    }
}
