/*
 * Banner sizes numbered 1 to 5 with zero unnamed. TABLET_BANNER carries the Obsolete attribute.
 */
using System;

public enum IronSourceBannerSize
{
    BANNER = 1,
    LARGE_BANNER = 2,
    RECTANGLE_BANNER = 3,
    [Obsolete]
    TABLET_BANNER = 4,
    SMART_BANNER = 5
}
