namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a custom in-app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the in-app purchase product ID.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution for this in-app purchase.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
