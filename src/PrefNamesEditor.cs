/// <summary>
/// Holds a single key, GameSettings, at zero.
/// </summary>
public enum PrefNamesEditor
{
    GameSettings = 0
}
