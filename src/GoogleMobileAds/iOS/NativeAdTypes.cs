namespace GoogleMobileAds.iOS
{
    /// <summary>
    /// Defines a tuple containing native ad types to load.
    /// </summary>
    public struct NativeAdTypes
    {
        /// <summary>
        /// Indicates if the <see cref="CustomTemplateAd"/> is provided.
        /// </summary>
        public bool CustomTemplateAd;

        /// <summary>
        /// Indicates if the <see cref="AppInstallAd" /> is provided.
        /// </summary>
        public bool AppInstallAd;

        /// <summary>
        /// Indicates if the <see cref="ContentAd" /> is provided.
        /// </summary>
        public bool ContentAd;
    }
}
