// Stand-in for the ad plugin's client on the device: the ad network is not reached. Each call goes
// to the host's log, and an interstitial that was loaded counts as loaded.
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Each client has one loaded flag, set at once by LoadAd for a banner or an interstitial alike
    /// and cleared by no call, so IsLoaded stays true afterwards.
    /// </summary>
    internal class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        private bool loaded;

        private static void Log(string call)
        {
            Debug.Log("Ads: " + call);
        }

        public void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
                GoogleMobileAds.Api.AdPosition position)
        {
            Log("CreateBannerView(" + adUnitId + ", " + adSize + ", " + position + ")");
        }

        public void LoadAd(GoogleMobileAds.Api.AdRequest request)
        {
            Log("LoadAd");
            loaded = true;
        }

        public void ShowBannerView()
        {
            Log("ShowBannerView");
        }

        public void HideBannerView()
        {
            Log("HideBannerView");
        }

        public void DestroyBannerView()
        {
            Log("DestroyBannerView");
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            Log("CreateInterstitialAd(" + adUnitId + ")");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowInterstitial()
        {
            Log("ShowInterstitial");
        }

        public void DestroyInterstitial()
        {
            Log("DestroyInterstitial");
        }

        public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey)
        {
            Log("SetInAppPurchaseParams");
        }
    }
}
