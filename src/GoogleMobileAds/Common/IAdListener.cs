namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for event handling for ads.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Invoked when an ad is loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Invoked when an ad fails to load.
        /// </summary>
        /// <param name="message">A message indicating the reason of failure.</param>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Invoked when an ad receives a click.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Invoked just before an ad is dismissed.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Invoked when an ad dismisses.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Invoked when an ad causes the user to leave the application.
        /// </summary>
        void FireAdLeftApplication();
    }
}
