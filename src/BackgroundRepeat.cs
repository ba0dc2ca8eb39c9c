/*
 * Values of CSS background-repeat, with underscores where the keywords have hyphens.
 */
namespace Scot
{
    public enum BackgroundRepeat
    {
        repeat,
        repeat_x,
        repeat_y,
        no_repeat,
        inherit
    }
}
