/// <summary>
/// Serializable settings saved under settingsAsset: selected level, scenery, game mode, difficulty
/// and vehicle type.
/// </summary>
[System.Serializable]
public class GameplaySettings : ToolSettings
{
    public static readonly string settingsAsset = "GameplaySettings.asset";

    public string levelName;

    public string sceneryName;

    public GameMode gameMode;

    public GameDifficulty gameDifficulty;

    public VehicleType vehicleType;
}
