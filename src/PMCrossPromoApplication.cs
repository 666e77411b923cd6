/// <summary>
/// An app offered by cross-promotion.
/// </summary>
public class PMCrossPromoApplication
{
}
