/*
 * Screen positions for a banner ad view, where Top is 0 and the values run up to Center at 6.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the specific position to render an AdView.
    /// </summary>
    public enum AdPosition
    {
        Top = 0,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
