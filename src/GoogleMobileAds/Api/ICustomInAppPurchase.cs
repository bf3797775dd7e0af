namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An interface for in-app purchases.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Identifies the product whose outcome RecordResolution reports.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Pass one of the four PurchaseResolutionType outcomes.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
