/// <summary>
/// Resource category passed with a tag to the ResourceLoaded delegate.
/// </summary>
public enum PMResourceType
{
    bubbles = 0,
    resources = 1
}
