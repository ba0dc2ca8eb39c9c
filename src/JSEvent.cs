/*
 * Names of HTML event attributes, each spelled as the attribute. Members take their integer values
 * by position, so inserting or reordering members changes those values.
 */
namespace Scot
{
    /// <summary>
    /// http://www.w3schools.com/TAGS/ref_eventattributes.asp
    /// </summary>
    public enum JSEvent
    {
        /// <summary>
        /// Window events come first, running up to onunload.
        /// </summary>
        onafterprint,
        onbeforeprint,
        onbeforeunload,
        onerror,
        onhaschange,
        onload,
        onmessage,
        onoffline,
        ononline,
        onpagehide,
        onpageshow,
        onpopstate,
        onredo,
        onresize,
        onstorage,
        onundo,
        onunload,
        OnConnect,
        /// <summary>
        /// Form events, followed by keyboard events from onkeydown.
        /// </summary>
        onblur,
        onchange,
        oncontextmenu,
        onfocus,
        onformchange,
        onforminput,
        oninput,
        oninvalid,
        onreset,
        onselect,
        onsubmit,
        onkeydown,
        onkeypress,
        onkeyup,
        /// <summary>
        /// Mouse and drag events, then onscroll and the media event onabort.
        /// </summary>
        onclick,
        ondblclick,
        ondrag,
        ondragend,
        ondragenter,
        ondragleave,
        ondragover,
        ondragstart,
        ondrop,
        onmousedown,
        onmousemove,
        onmouseout,
        onmouseover,
        onmouseup,
        onmousewheel,
        onscroll,
        onabort,
    }
}
