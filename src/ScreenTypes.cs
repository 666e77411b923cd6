/// <summary>
/// Screen edge positions, nine-cell screen positions, text casing modes, a coroutine-stop callback
/// taking an int ID, and strip animation states.
/// </summary>
public enum ScreenEdgePosition
{
    TopLeft = 0,
    TopRight = 1,
    BottomLeft = 2,
    BottomRight = 3,
    Top = 4,
    Bottom = 5,
    Left = 6,
    Right = 7,
    /// <summary>
    /// None sits at 999, apart from the eight positional values 0 to 7.
    /// </summary>
    None = 999
}

public enum ScreenPosition
{
    UpperLeft = 0,
    UpperMiddle = 1,
    UpperRight = 2,
    Left = 3,
    Middle = 4,
    Right = 5,
    LowerLeft = 6,
    LowerMiddle = 7,
    LowerRight = 8
}

public enum TextDisplayMode
{
    Default = 0,
    Uppercase = 1,
    Lowercase = 2
}

public delegate void StopAnimMasterCoroutine(int ID);

public enum StripAnimState
{
    isOpen = 0,
    isOpening = 1,
    isClosed = 2,
    isClosing = 3
}
