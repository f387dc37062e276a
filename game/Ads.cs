using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// The ads of the Game scene: a banner at the bottom of the screen during battles, and an
/// interstitial loaded when a battle begins and shown after it ends.
/// </summary>
public class Ads : MonoBehaviour
{
	public static Ads instance;
	private IGoogleMobileAdsBannerClient banner;
	private IGoogleMobileAdsInterstitialClient interstitial;

	void Awake ()
	{
		instance = this;
	}

	// The banner is created and loaded once, then only shown and hidden.
	public void ShowBanner ()
	{
		if (banner == null) {
			banner = new AdClient ();
			banner.CreateBannerView ("YOUR_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
			banner.LoadAd (new AdRequest ());
		}
		banner.ShowBannerView ();
	}

	public void HideBanner ()
	{
		if (banner != null) {
			banner.HideBannerView ();
		}
	}

	public void LoadInterstitial ()
	{
		interstitial = new AdClient ();
		interstitial.CreateInterstitialAd ("YOUR_INTERSTITIAL_AD_UNIT_ID");
		interstitial.LoadAd (new AdRequest ());
	}

	// Nothing is shown unless an interstitial has finished loading.
	public void ShowInterstital ()
	{
		if (interstitial != null && interstitial.IsLoaded ()) {
			interstitial.ShowInterstitial ();
		}
	}
}
