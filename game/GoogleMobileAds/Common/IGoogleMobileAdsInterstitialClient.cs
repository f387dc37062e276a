namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface exposes the funtionality of an IInterstitialClient.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Creates an interstitial.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Initiates a request to load an interstitial.
        /// </summary>
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        /// <summary>
        /// Queries if the interstitial ad is is loaded. 
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Shows the interstitial on the screen. 
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial ad. 
        /// </summary>
        void DestroyInterstitial();

        /// <summary>
        /// Sets the parameters needed for IAP.
        /// </summary>
        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}
