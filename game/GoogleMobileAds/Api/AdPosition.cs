namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enum for specifying the position of a `BannerView.` 
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Screen position at top and horizontal center.
        /// </summary>
        Top,

        /// <summary>
        /// Screen position at bottom and horizontal center.
        /// </summary>
        Bottom,

        /// <summary>
        /// Screen position at top left.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Screen position at top right.
        /// </summary>
        TopRight,

        /// <summary>
        /// Screen position at bottom left.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Screen position at bottom right.
        /// </summary>
        BottomRight
    };
}
