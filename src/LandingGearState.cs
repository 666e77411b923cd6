/// <summary>
/// Landing gear shown or hidden. isShow is zero and therefore the default.
/// </summary>
public enum LandingGearState
{
    isShow = 0,
    isHide = 1
}
