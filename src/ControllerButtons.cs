/// <summary>
/// Thirteen controller buttons numbered 0 to 12, ending with PAUSE.
/// </summary>
public enum ControllerButtons
{
    LAS_BUTTON,
    RAS_BUTTON,
    BUTX,
    BUTY,
    BUTA,
    BUTB,
    UP,
    DOWN,
    LEFT,
    RIGHT,
    LEFTTOP,
    RIGHTTOP,
    PAUSE
}
