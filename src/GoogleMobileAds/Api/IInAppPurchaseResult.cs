namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An interface to finish the purchase.
    /// 
    /// <para>
    /// Use this result to finalize a purchase and clear it from the transaction queue. Once the
    /// app or server is certain that the user is provisioned the item in an immutable way you
    /// should finish the purchase, which clears it from the queue.
    /// </para>
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the unique identifier text for the in-app purchase product.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Completes the in-app purchase operation and clears the transaction queue.
        /// </summary>
        void FinishPurchase();
    }
}
