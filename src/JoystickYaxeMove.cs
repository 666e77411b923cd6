/// <summary>
/// Vertical joystick movement: up, down, or steady.
/// </summary>
public enum JoystickYaxeMove
{
    up = 0,
    down = 1,
    steady = 2
}
