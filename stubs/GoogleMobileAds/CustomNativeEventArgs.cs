// Stand-in for the ad plug-in's CustomNativeEventArgs, which no registry serves: a plain empty event-args
// class so that the plug-in's client interfaces compile. No code here loads or shows ads.
namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : System.EventArgs
    {
    }
}
