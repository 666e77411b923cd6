/// <summary>
/// None is -1, so an uninitialized MessageIcon, zero, means Warning rather than None.
/// </summary>
public enum MessageIcon
{
    None = -1,
    Warning = 0,
    Star = 1
}
