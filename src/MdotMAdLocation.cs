/// <summary>
/// Seven screen anchors numbered 0 to 6: the top row, then centered, then the bottom row.
/// </summary>
public enum MdotMAdLocation
{
    TopLeft = 0,
    TopCenter = 1,
    TopRight = 2,
    Centered = 3,
    BottomLeft = 4,
    BottomCenter = 5,
    BottomRight = 6
}
