namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The native ad format types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This is the only member, value 0, so it is also the default.
        /// </summary>
        CustomTemplate,
    }
}
