/*
 * Values of the CSS text-transform property for changing letter case.
 */
namespace Scot
{
    public enum TextTransform
    {
        none,
        capitalize,
        uppercase,
        lowercase,
        inherit
    }
}
