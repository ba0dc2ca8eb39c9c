/*
 * Values of the CSS text-align property, including justify and inherit.
 */
namespace Scot
{
    public enum CssTextAlign
    {
        left,
        right,
        center,
        justify,
        inherit
    }
}
