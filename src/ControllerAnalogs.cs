/// <summary>
/// Six analog inputs: X and Y for two sticks, plus two triggers.
/// </summary>
public enum ControllerAnalogs
{
    LEFTX,
    LEFTY,
    RIGHTX,
    RIGHTY,
    LEFTTRIGGER,
    RIGHTTRIGGER
}
