/*
 * Values of the CSS overflow property: visible, hidden, scroll, auto or inherit.
 */
namespace Scot
{
    public enum Overflow
    {
        visible,
        hidden,
        scroll,
        auto,
        inherit
    }
}
