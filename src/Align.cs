/*
 * Alignment keywords for left, right, middle, top and bottom positions.
 */
namespace Scot
{
    public enum Align
    {
        left,
        right,
        middle,
        top,
        bottom
    }
}
