/// <summary>
/// Target platform; editor is zero and therefore the default.
/// </summary>
public enum PMPlatform
{
    editor = 0,
    ios = 1,
    wp8 = 2,
    android = 3,
    amazon = 4
}
