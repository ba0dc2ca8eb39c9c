/*
 * Canvas lineCap styles: butt, round or square line ends.
 */
namespace Scot
{
    public enum LineCap
    {
        butt,
        round,
        square
    }
}
