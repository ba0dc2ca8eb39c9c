/*
 * Text direction values: left-to-right, right-to-left or inherit.
 */
namespace Scot
{
    public enum TextDirection
    {
        ltr,
        rtl,
        inherit
    }
}
