/// <summary>
/// Lighting mode: NONE by default, otherwise STATIC or DYNAMIC.
/// </summary>
public enum LightingType
{
    NONE = 0,
    STATIC = 1,
    DYNAMIC = 2
}
