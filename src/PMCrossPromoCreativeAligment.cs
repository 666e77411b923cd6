/// <summary>
/// Creative alignment numbered from 1, so the default value 0 has no name.
/// </summary>
public enum PMCrossPromoCreativeAligment
{
    center = 1,
    left = 2,
    right = 3
}
