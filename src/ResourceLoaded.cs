/// <summary>
/// Callback that passes a PMResourceType together with a string tag.
/// </summary>
public delegate void ResourceLoaded(PMResourceType type, string tag);
