/// <summary>
/// Ad format kinds: interstitial, banner and video, with interactive icons listed alongside them.
/// </summary>
public enum PMAdType
{
    interstitial = 0,
    banner = 1,
    interactive_icon = 2,
    video = 3
}
