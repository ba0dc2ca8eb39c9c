/*
 * Values of the CSS white-space property: normal, nowrap, pre or inherit.
 */
namespace Scot
{
    public enum WhiteSpace
    {
        normal,
        nowrap,
        pre,
        inherit
    }
}
