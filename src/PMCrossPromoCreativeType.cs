/// <summary>
/// Cross-promo creative formats numbered 1 to 6, with zero unnamed.
/// </summary>
public enum PMCrossPromoCreativeType
{
    fullscreen = 1,
    rect = 2,
    banner = 3,
    screen_ad = 4,
    video = 5,
    interstitialVideo = 6
}
