namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for the InAppPurchaseResult.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product id.
        /// </summary>
        string ProductId
        {
            // Read-only. The result only identifies the product and finishes the purchase.
            get;
        }

        /// <summary>
        /// Finishs the purchase.
        /// </summary>
        void FinishPurchase();
    }
}
