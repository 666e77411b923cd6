/// <summary>
/// Banner formats whose names give width by height, numbered 0 to 6.
/// </summary>
public enum MdotMBanner
{
    Size_300x50 = 0,
    Size_320x50 = 1,
    Size_300x250 = 2,
    Size_320x480 = 3,
    Size_480x320 = 4,
    Size_468x60 = 5,
    Size_728x90 = 6
}
