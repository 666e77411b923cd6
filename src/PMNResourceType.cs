/// <summary>
/// Loadable resource kinds: texture, text asset or mesh. PMDownloadedResource stores one of these.
/// </summary>
public enum PMNResourceType
{
    texture = 0,
    text_asset = 1,
    mesh = 2
}
