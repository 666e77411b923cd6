/// <summary>
/// Holds only Unknown = 0, so it distinguishes no devices.
/// </summary>
public enum PMAndroidDeviceType
{
    Unknown = 0
}
