/*
 * Serializable settings asset holding panel visibility flags, the last selected scenery index and
 * a scenery name.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneryManagerSettings : ToolSettings
{
    public static readonly string settingsAsset = "SceneManagerSettings.asset";
    public bool showMain = true;
    public bool showSave = true;
    public bool showLoad = true;
    public bool showMisc = false;
    public int lastSelectedScenery = 0;
    public string sceneryName;
}
