/*
 * Values of the CSS page-break properties, such as auto, always, avoid, left and right.
 */
namespace Scot
{
    public enum PageBreak
    {
        auto,
        always,
        avoid,
        _,
        left,
        right,
        inherit
    }
}
