/*
 * Keyword values of the CSS vertical-align property, without lengths or percentages.
 */
namespace Scot
{
    public enum VerticalAlign
    {
        baseline,
        sub,
        super,
        top,
        text_top,
        middle,
        bottom,
        text_bottom,
        inherit
    }
}
