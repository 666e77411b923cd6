namespace com.amazon.device.iap.cpt
{
	/// <summary>
	/// One callback type per response kind, each receiving that response object.
	/// </summary>
	public delegate void GetUserDataResponseDelegate(GetUserDataResponse eventName);
	public delegate void PurchaseResponseDelegate(PurchaseResponse eventName);
	public delegate void GetPurchaseUpdatesResponseDelegate(GetPurchaseUpdatesResponse eventName);
	public delegate void GetProductDataResponseDelegate(GetProductDataResponse eventName);

	/**
	 * This interface is used by Response classes to delegate callbacks to classes that
	 * extend the Response class.
	 */
	public interface IDelegator
	{
		void ExecuteSuccess ();

		/// <summary>
		/// Overload that gets the response already parsed into key and value pairs.
		/// </summary>
		void ExecuteSuccess (System.Collections.Generic.Dictionary<string, object> objDict);

		/// <summary>
		/// Called instead of ExecuteSuccess when the request failed.
		/// </summary>
		void ExecuteError (AmazonException e);
	}
}
