namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum class of supported native ad format.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only member, value 0, is also the default.
        /// </summary>
        CustomTemplate
    };
}
