/// <summary>
/// Screen edges, clockwise from Top = 0 to Left = 3.
/// </summary>
public enum OffscreenPlacement
{
    Top = 0,
    Right = 1,
    Bottom = 2,
    Left = 3
}
