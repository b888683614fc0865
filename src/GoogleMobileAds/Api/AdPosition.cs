using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The positions of a banner view.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// A banner view positioned at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// A banner view positioned at the bottom of the screen.
        /// </summary>
        Bottom
    }
}
