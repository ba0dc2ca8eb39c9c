/*
 * Values of the CSS empty-cells property: show, hide or inherit.
 */
namespace Scot
{
    public enum EmptyCells
    {
        show,
        hide,
        inherit
    }
}
