namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An interface for processing in-app purchases initiated by an in-app purchase delegate.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Update all of the in-app purchase UI associated with the product.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
