namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender of the user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is value 0, the default of an unset Gender.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}   // namespace GoogleMobileAds.Api
