// Stand-in for the ad plug-in's AdRequest, which no registry serves: a plain empty class so that
// the plug-in's client interfaces compile. No code here loads or shows ads.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
