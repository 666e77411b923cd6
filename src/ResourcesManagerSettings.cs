/// <summary>
/// Serializable settings saved under settingsAsset, listing compressed textures as strings.
/// </summary>
[System.Serializable]
public class ResourcesManagerSettings : ToolSettings
{
    public static readonly string settingsAsset = "ResourcesManagerSettings.asset";

    public string[] compressedTextures;
}
