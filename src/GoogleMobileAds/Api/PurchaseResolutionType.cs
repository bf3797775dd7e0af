namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Outcome of an in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Values are set explicitly, so reordering members does not change their numbers.
        /// </summary>
        Failure = 0,

        Success = 1,

        Cancelled = 2,

        InvalidProduct = 3
    }
}
