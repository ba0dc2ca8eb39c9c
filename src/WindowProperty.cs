/*
 * Names of the browser window object's properties, spelled as in script and listed alphabetically,
 * covering size, position, frames, status and linked objects such as opener and parent.
 */
namespace Scot
{
    public enum WindowProperty
    {
        closed,
        defaultStatus,
        document,
        frames,
        history,
        innerHeight,
        innerWidth,
        length,
        location,
        name,
        navigator,
        opener,
        outerHeight,
        outerWidth,
        pageXOffset,
        pageYOffset,
        parent,
        screen,
        screenLeft,
        screenTop,
        screenX,
        screenY,
        self,
        status,
        top
    }
}
