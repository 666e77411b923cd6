public struct PMPush
{
    public string text;
    public string additionalData;
    public string @when;
    public bool isAMPWF;
}
