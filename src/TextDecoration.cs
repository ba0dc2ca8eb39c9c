/*
 * Values of the CSS text-decoration property, with line_through for line-through.
 */
namespace Scot
{
    public enum TextDecoration
    {
        none,
        underline,
        overline,
        line_through,
        inherit
    }
}
