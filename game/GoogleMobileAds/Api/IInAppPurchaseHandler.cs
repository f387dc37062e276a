namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for handling in-app purchase.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Gets the Android public key.
        /// </summary>
        string AndroidPublicKey
        {
            // Read-only here. The handler supplies the key and answers the same two questions that
            // IInAppPurchaseListener fires.
            get;
        }

        /// <summary>
        /// Handles the InAppPurchaseFinished event.
        /// </summary>
        /// <param name="result">The result of the purchase.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether the sku is for a valid purchase.
        /// </summary>
        /// <returns><c>true</c> if valid purchase; otherwise, <c>false</c>.</returns>
        /// <param name="sku">Sku.</param>
        bool IsValidPurchase(string sku);
    }
}
