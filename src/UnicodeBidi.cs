/*
 * Values of the CSS unicode-bidi property, with bidi_override for bidi-override.
 */
namespace Scot
{
    public enum UnicodeBidi
    {
        normal,
        embed,
        bidi_override,
        inherit
    }
}
