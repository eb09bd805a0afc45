namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Banner ad position on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Members take the implicit values 0 to 6 in this order. Inserting or reordering changes
        /// them.
        /// </summary>
        Top,        // Top center of screen
        Bottom,     // Bottom center of screen
        TopLeft,    // Top left corner of the screen
        TopRight,   // Top right of the screen
        BottomLeft, // Bottom left corner of the screen
        BottomRight, // Bottom right of the screen
        Center      // Center of the screen
    }
}   // namespace GoogleMobileAds.Api
