namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An interface for invoking custom in app purchase callbacks.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Handle the custom in app purchase.
        /// </summary>
        /// <param name="purchase">An in-app purchase activation.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
