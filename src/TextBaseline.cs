/*
 * Canvas textBaseline values, with alphabetic first and so the default.
 */
namespace Scot
{
    public enum TextBaseline
    {
        alphabetic,
        top,
        hanging,
        middle,
        ideographic,
        bottom
    }
}
