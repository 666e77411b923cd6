/// <summary>
/// Provider role: utility, ad or mix, numbered 1 to 3 with zero unnamed.
/// </summary>
public enum PMProviderType
{
    utility = 1,
    ad = 2,
    mix = 3
}
