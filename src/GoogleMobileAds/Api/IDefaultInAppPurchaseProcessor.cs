namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An interface for processing in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes an completed in-app purchase. This method should cause all of the in-app purchase
        /// UI associated with the product to update and /or inform the user that the purchase has
        /// completed. Once the UI is updated, and any server processing is completed, you should call
        /// IInAppPurchaseResult#FinishPurchase which will complete the purchase transaction.
        /// </summary>
        /// <param name="result">The result of the purchase.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines if a purchase should be allowed based on the SKU.
        /// </summary>
        /// <param name="sku">The SKU of the product.</param>
        /// <returns>
        /// A boolean indicating whether the purchase is allowed to complete.
        /// </returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// This will get the Android Public Key which can be found under the ‘Services and API’ tab in play developer console.
        /// </summary>
        /// <returns>The android public key.</returns>
        string AndroidPublicKey { get; }
    }
}
