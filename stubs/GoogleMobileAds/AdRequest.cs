// Stand-in for the ad plugin: a request for an ad, with no targeting.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
