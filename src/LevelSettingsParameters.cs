/// <summary>
/// Level setting keys; DefaultTimeLimit is the only member.
/// </summary>
public enum LevelSettingsParameters
{
    DefaultTimeLimit = 0
}
