/*
 * Canvas lineJoin styles for corners where lines meet: bevel, round or miter.
 */
namespace Scot
{
    public enum LineJoin
    {
        bevel,
        round,
        miter
    }
}
