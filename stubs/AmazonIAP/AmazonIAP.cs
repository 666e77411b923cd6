// Stand-in for the Amazon In-App Purchasing plugin for Unity: the exception and response types its delegates carry.
using System;

namespace com.amazon.device.iap.cpt
{
    /// <summary>Error reported by the Amazon IAP plugin.</summary>
    public class AmazonException : Exception
    {
        public AmazonException()
        {
        }

        public AmazonException(string message) : base(message)
        {
        }

        public AmazonException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class GetUserDataResponse
    {
    }

    public class PurchaseResponse
    {
    }

    public class GetPurchaseUpdatesResponse
    {
    }

    public class GetProductDataResponse
    {
    }
}
