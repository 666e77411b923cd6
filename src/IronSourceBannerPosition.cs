/// <summary>
/// Numbering starts at 1, so the enum's default value 0 has no name.
/// </summary>
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2
}
