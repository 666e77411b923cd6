/// <summary>
/// Download record holding a resource type, a tag, a source URL and an int tryCount.
/// </summary>
public struct PMDownloadedResource
{
    public PMNResourceType type;
    public string tag;
    public string url;
    public int tryCount;
}
