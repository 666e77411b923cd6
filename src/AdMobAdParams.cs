/// <summary>
/// Seven screen anchors fixed at 0 to 6, and five banner size formats.
/// </summary>
public enum AdMobAdPlacement {
	TopLeft    		= 0,
	TopCenter		= 1,
	TopRight   	 	= 2,
	Centered    	= 3,
	BottomLeft	  	= 4,
	BottomCenter  	= 5,
	BottomRight   	= 6
}

public enum AdMobAndroidAd  {
	phone320x50,
	tablet300x250,
	tablet468x60,
	tablet728x90,
	smartBanner
}
