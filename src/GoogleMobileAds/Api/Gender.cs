namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the gender for an ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// First member, so it is also the default value.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
