/*
 * Canvas textAlign values, relative (start, end) or absolute (left, right, center).
 */
namespace Scot
{
    public enum TextAlign
    {
        start,
        end,
        center,
        left,
        right
    }
}
