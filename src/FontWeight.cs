/*
 * Keyword values of the CSS font-weight property, without the numeric weights.
 */
namespace Scot
{
    public enum FontWeight
    {
        normal,
        lighter,
        bold,
        bolder,
        inherit
    }
}
