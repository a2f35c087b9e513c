// Stand-in for the Google Mobile Ads SDK: only the ad type that the event args in src/ name.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
