/// <summary>
/// Purchase states; PURCHASED is 0 and therefore the default value.
/// </summary>
public enum GooglePurchaseState
{
	PURCHASED,
	CANCELED,
	REFUNDED
}
