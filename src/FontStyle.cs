/*
 * Values of the CSS font-style property: normal, italic or oblique.
 */
namespace Scot
{
    public enum FontStyle
    {
        normal,
        italic,
        oblique
    }
}
