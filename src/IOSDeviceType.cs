/// <summary>
/// iOS device classes numbered 0 to 4, with iphone5 first as the default.
/// </summary>
public enum IOSDeviceType
{
	iphone5 = 0,
	iphone4 = 1,
	iphone3 = 2,
	ipad = 3,
	ipad3 = 4
}
