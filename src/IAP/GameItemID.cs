namespace IAP
{
	/// <summary>
	/// Game items counted in ShopData; upper-cased they name remote parameters (VIDEO_AD_ITEM_COUNT_HINT).
	/// </summary>
	public enum GameItemID
	{
		hint
	}
}
