/*
 * Serializable settings stored under the asset name settingsAsset, holding a selected game mode,
 * section visibility flags that default to true, and visibility entries for each mode and each
 * level.
 */
using System.Collections.Generic;
using UnityEditor;

[System.Serializable]
public class GameConfigSettings : ToolSettings
{
    public static readonly string settingsAsset = "GameConfigSettings.asset";

    public GameMode gameMode;

    public bool globalVisible = true;

    public bool modesVisible = true;

    public bool levelsVisible = true;

    public bool timeSettingsVisible = true;

    public bool scoringVisible = true;

    public bool miscVisible = true;

    public bool modesSettingsVisible = true;

    public bool customParamsVisible = true;

    [System.Serializable]
    public class ModeVisible
    {
        public GameMode gameMode;

        public bool modeCustomVisible;

        public List<LevelVisible> levels;
    }

    [System.Serializable]
    public class LevelVisible
    {
        public string levelName;

        public bool levelGlobalVisible;

        public bool levelCustomVisible;
    }

    /// <summary>
    /// One entry per game mode, each listing its levels by name; it starts as an empty list rather
    /// than null.
    /// </summary>
    public List<ModeVisible> modeVisible = new List<ModeVisible>();

    /// <summary>
    /// Stays empty until a view is chosen.
    /// </summary>
    public string lastSelectedConfigView = string.Empty;
}
