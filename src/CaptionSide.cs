/*
 * Values of the CSS caption-side property: top, bottom or inherit.
 */
namespace Scot
{
    public enum CaptionSide
    {
        top,
        bottom,
        inherit
    }
}
