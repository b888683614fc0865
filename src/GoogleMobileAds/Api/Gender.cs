using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This class contains constants that specify a user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// This constant is used to indicate that a user has not specified their
        /// gender.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// This constant is used to indicate that the user is male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// This constant is used to indicate that the user is female.
        /// </summary>
        Female = 2
    }
}
