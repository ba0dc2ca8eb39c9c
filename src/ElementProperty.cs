/*
 * Names of DOM element properties, spelled as in script, covering identity, content, size, offset
 * and scroll metrics, style and title.
 */
namespace Scot
{
    public enum ElementProperty
    {
        accessKey,
        className,
        clientHeight,
        clientWidth,
        dir,
        id,
        innerHTML,
        lang,
        offsetHeight,
        offsetLeft,
        offsetParent,
        offsetTop,
        offsetWidth,
        scrollHeight,
        scrollLeft,
        scrollTop,
        scrollWidth,
        style,
        tabIndex,
        title
    }
}
