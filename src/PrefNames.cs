/// <summary>
/// Setting names numbered 0 to 14 with Default at zero. Further keys live in the separate
/// PrefNamesInt list.
/// </summary>
public enum PrefNames
{
    Default = 0,
    CameraPosition = 1,
    GridSize = 2,
    SteeringSensitivity = 3,
    LevelName = 4,
    Sound = 5,
    Music = 6,
    CameraYaw = 7,
    CameraPitch = 8,
    CameraHeight = 9,
    CameraDistance = 10,
    LastCarSettingsName = 11,
    AllLevelUnlockedThisVersion = 12,
    AlwaysSkipVideoAdQuestion = 13,
    LastRateMeDate = 14
}
