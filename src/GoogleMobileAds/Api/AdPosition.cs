namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum used when creating banners to specify where the ad should be
    /// placed when it is shown.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positioned at the top of the view.
        /// </summary>
        Top,

        /// <summary>
        /// Positioned at the bottom of the view.
        /// </summary>
        Bottom,

        /// <summary>
        /// Positioned the upper left of the view.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Positioned at the upper right of the view.
        /// </summary>
        TopRight,

        /// <summary>
        /// Positioned at the lower left of the view.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Positioned at the lower right of the view.
        /// </summary>
        BottomRight,
    }
}
