/// <summary>
/// Radar marker kinds: NONE is zero, then player, enemy and target.
/// </summary>
public enum Radar3DObjectType
{
    NONE = 0,
    PLAYER = 1,
    ENEMY = 2,
    TARGET = 3
}
