namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The Gender ad targeting options
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so an unset value reads as Unknown.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
