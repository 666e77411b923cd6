namespace IAP
{
	/// <summary>
	/// Store items by their store key; the names are the keys of src/Resources/IAP/StoreItems.txt and
	/// of the purchase events.
	/// </summary>
	public enum IAPItemID
	{
		iap_skip_level,
		iap_level_all,
		iap_currency_small,
		iap_currency_big,
		iap_item_pack
	}
}
