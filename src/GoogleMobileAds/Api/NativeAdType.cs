namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad type
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native ad type for custom template ads.
        /// </summary>
        CustomTemplate,
    }
}
