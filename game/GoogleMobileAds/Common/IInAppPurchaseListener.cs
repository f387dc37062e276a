namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Interface that abstracts the subset of IInAppPurchaseListener methods that the extended 
    /// ad related AndroidJavaProxy implementation needs.
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Fires on the event that an InAppPurchase is done.
        /// </summary> 
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Fires on the check if valid purchase event.
        /// Returns whether the sku is for a valid purchase.
        /// </summary>
        bool FireIsValidPurchase(string sku);
    }
}
