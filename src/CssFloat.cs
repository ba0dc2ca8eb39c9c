/*
 * Values of the CSS float property: left, right, none or inherit.
 */
namespace Scot
{
    public enum CssFloat
    {
        left,
        right,
        none,
        inherit
    }
}
