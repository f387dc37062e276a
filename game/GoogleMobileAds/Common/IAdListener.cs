namespace GoogleMobileAds.Common
{
    // Interface that abstracts the subset of IAdListner methods that the extended ad related
    // AndroidJavaProxy implementation need.
    internal interface IAdListener
    {
        /// <summary>
        /// Callbacks forwarded from the ad's Java proxy. Only the failure carries data, as a
        /// message string.
        /// </summary>
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
