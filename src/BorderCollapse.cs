/*
 * Values of the CSS border-collapse property: separate, collapse or inherit.
 */
namespace Scot
{
    public enum BorderCollapse
    {
        separate,
        collapse,
        inherit
    }
}
