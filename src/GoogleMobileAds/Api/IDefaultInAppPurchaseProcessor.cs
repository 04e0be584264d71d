namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines an interface for handling in-app purchase resolution.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Handles the process of completing an in-app purchase.
        /// </summary>
        /// <param name="result">In-app purchase result</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines if a purchased product is valid for this application.
        /// </summary>
        /// <returns><c>true</c> if this purchase is valid, otherwise.
        ///  <c>false</c>.</returns>
        /// <param name="sku">The SKU.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// An android public key used to verify the signature of purchases.
        /// </summary>
        /// <value>The Google Play license key.</value>
        string AndroidPublicKey { get; }
    }
}
