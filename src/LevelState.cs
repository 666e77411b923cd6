/// <summary>
/// Level progress: Locked as the default zero, then Unlocked, then Gold.
/// </summary>
public enum LevelState
{
    Locked = 0,
    Unlocked = 1,
    Gold = 2,
    Closed = Locked,
    INACTIVE = Locked
}
