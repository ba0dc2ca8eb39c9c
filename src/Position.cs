/*
 * Values of the CSS position property in PascalCase, with Static as the zero value.
 */
namespace Scot
{
    public enum Position
    {
        Static,
        Absolute,
        Fixed,
        Relative,
        Inherit
    }
}
