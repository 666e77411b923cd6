/// <summary>
/// Single named site, taken by the FacebookLike(PMFBSite) overload.
/// </summary>
public enum PMFBSite
{
    valtaro = 0
}
