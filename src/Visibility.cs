/*
 * Values of the CSS visibility property: collapse, hidden, visible or inherit.
 */
namespace Scot
{
    public enum Visibility
    {
        collapse,
        hidden,
        visible,
        inherit
    }
}
