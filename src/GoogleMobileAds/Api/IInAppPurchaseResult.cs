namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an in-app purchase activation result.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product ID.
        /// </summary>
        /// <value>The product id.</value>
        string ProductId { get; }

        /// <summary>
        /// Signal the ad implementation that the item represented by this
        /// result has been consumed.
        /// </summary>
        void FinishPurchase();
    }
}
