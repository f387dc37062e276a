namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enum for specifying the gender of a user for demographic targeting via 
    /// `AdRequest.Builder.SetGender`.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender not specified.
        /// </summary>
        Unknown,
        /// <summary>
        /// Male gender.
        /// </summary>
        Male,
        /// <summary>
        /// Female gender.
        /// </summary>
        Female
    };
}
