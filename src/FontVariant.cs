/*
 * Values of the CSS font-variant property: normal, small_caps or inherit.
 */
namespace Scot
{
    public enum FontVariant
    {
        normal,
        small_caps,
        inherit
    }
}
