/*
 * Wraps one script-side page element that is reached through ScriptHandler, turning C# property
 * reads and writes, child creation and event hooks into calls on that handler. Properties are
 * addressed by the name of an ElementProperty member, and Style and Attribute are built on first
 * use and then cached. Events run both ways: UpdateRemoteEvents asks ScriptHandler to hook each
 * script event that has a C# subscriber, and DoEvent later turns an incoming event name back into
 * the matching C# event. Handlers should therefore be attached before UpdateRemoteEvents runs, or
 * it must be called again.
 */
using System;

namespace Scot
{
    public class Element : Node
    {

        public Element() { }

        public Element(string reference) : base(reference) { }

        /// <summary>
        /// The getter prefers ScriptHandler.Id and reads the element's id property only when that
        /// is null or empty. The setter writes ScriptHandler.Id alone and does not set the
        /// element's id property here.
        /// </summary>
        public string Id
        {
            get
            {
                var id = ScriptHandler.Id;
                if (string.IsNullOrEmpty(id))
                    id = (string)this[ElementProperty.id, typeof(string)];
                return id;
            }
            set
            {
                ScriptHandler.Id = value;
            }
        }

        /// <summary>
        /// Empty by default so subclasses can override it; nothing in this class calls it.
        /// </summary>
        public virtual void OnAfterCreation() { }

        /// <summary>
        /// The script property name is the enum member's name via ToString, so
        /// ElementProperty.innerHTML is sent as "innerHTML". Member names must match the script
        /// names exactly, case included.
        /// </summary>
        public object this[ElementProperty property]
        {
            get
            {
                return ScriptHandler.GetProperty(property.ToString());
            }
            set
            {
                ScriptHandler.SetProperty(property.ToString(), value);
            }
        }
        /// <summary>
        /// Read-only overload that passes a target type to ScriptHandler; Id uses it to get the id
        /// back as a string.
        /// </summary>
        public object this[ElementProperty property, Type type]
        {
            get
            {
                return ScriptHandler.GetProperty(property.ToString(), type);
            }
        }

        private CssStyle fStyle;
        /// <summary>
        /// Built on the first access from a reference to the "style" property, and Document is
        /// copied in at that moment. Later accesses return the same cached object and do not copy
        /// Document again.
        /// </summary>
        public CssStyle Style
        {
            get
            {
                if (fStyle == null)
                {
                    fStyle = new CssStyle(ScriptHandler.GetPropertyReference("style"));
                    fStyle.Document = Document;
                }
                return fStyle;
            }
        }

        private AttributeCollection fAttribute;
        public AttributeCollection Attribute
        {
            get
            {
                // Created once with this element as its owner and reused after that.
                if (fAttribute == null) fAttribute = new AttributeCollection(this);
                return fAttribute;
            }
        }

        public string TagName
        {
            get
            {
                // Read from the script side on every access; nothing is cached.
                return ScriptHandler.GetProperty("tagName");
            }
        }


        /// <summary>
        /// Stays null unless a subclass assigns it, since the public side can only read it.
        /// </summary>
        protected string fDefaultTag = null;
        public string DefaultTag
        {
            get
            {
                return fDefaultTag;
            }
        }


        #region events

        /// <summary>
        /// Events with no subscriber are skipped, and so are names that parse but have no case
        /// below. The ten click, double-click, key and mouse button or motion events get a
        /// JsInputEventArgs built from param. Every other event gets EventArgs.Empty, and param is
        /// ignored.
        /// </summary>
        public virtual void DoEvent(string eventName, string param)
        {
            JSEvent e;
            // This TryParse overload is case-sensitive, so "onclick" matches but "onClick" or
            // "click" fails. A name that fails is dropped without any error.
            if (Enum.TryParse(eventName, out e))
            {
                switch (e)
                {
                    case JSEvent.onblur:
                        if (OnBlur != null) OnBlur(this, EventArgs.Empty);
                        break;
                    case JSEvent.onclick:
                        // param is passed through untouched, and JsInputEventArgs does the
                        // parsing.
                        if (OnClick != null) OnClick(this, new JsInputEventArgs(param));
                        break;
                    case JSEvent.onchange:
                        if (OnChange != null) OnChange(this, EventArgs.Empty);
                        break;
                    case JSEvent.oncontextmenu:
                        if (OnContextMenu != null) OnContextMenu(this, EventArgs.Empty);
                        break;
                    case JSEvent.ondblclick:
                        if (OnDblClick != null) OnDblClick(this, new JsInputEventArgs(param));
                        break;
                    case JSEvent.ondragend:
                        if (OnDragEnd != null) OnDragEnd(this, EventArgs.Empty);
                        break;
                    case JSEvent.ondragenter:
                        if (OnDragEnter != null) OnDragEnter(this, EventArgs.Empty);
                        break;
                    case JSEvent.ondragleave:
                        if (OnDragLeave != null) OnDragLeave(this, EventArgs.Empty);
                        break;
                    case JSEvent.ondragover:
                        if (OnDragOver != null) OnDragOver(this, EventArgs.Empty);
                        break;
                    case JSEvent.ondrag:
                        if (OnDrag != null) OnDrag(this, EventArgs.Empty);
                        break;
                    case JSEvent.ondragstart:
                        if (OnDragStart != null) OnDragStart(this, EventArgs.Empty);
                        break;
                    case JSEvent.ondrop:
                        if (OnDrop != null) OnDrop(this, EventArgs.Empty);
                        break;
                    case JSEvent.onfocus:
                        if (OnFocus != null) OnFocus(this, EventArgs.Empty);
                        break;
                    case JSEvent.onformchange:
                        if (OnFormChange != null) OnFormChange(this, EventArgs.Empty);
                        break;
                    case JSEvent.onforminput:
                        if (OnFormInput != null) OnFormInput(this, EventArgs.Empty);
                        break;
                    case JSEvent.oninput:
                        if (OnInput != null) OnInput(this, EventArgs.Empty);
                        break;
                    case JSEvent.oninvalid:
                        if (OnInvalid != null) OnInvalid(this, EventArgs.Empty);
                        break;
                    case JSEvent.onkeydown:
                        if (OnKeyDown != null) OnKeyDown(this, new JsInputEventArgs(param));
                        break;
                    case JSEvent.onkeypress:
                        if (OnKeyPress != null) OnKeyPress(this, new JsInputEventArgs(param));
                        break;
                    case JSEvent.onkeyup:
                        if (OnKeyUp != null) OnKeyUp(this, new JsInputEventArgs(param));
                        break;
                    case JSEvent.onmousedown:
                        if (OnMouseDown != null) OnMouseDown(this, new JsInputEventArgs(param));
                        break;
                    case JSEvent.onmousemove:
                        if (OnMouseMove != null) OnMouseMove(this, new JsInputEventArgs(param));
                        break;
                    case JSEvent.onmouseout:
                        if (OnMouseOut != null) OnMouseOut(this, new JsInputEventArgs(param));
                        break;
                    case JSEvent.onmouseover:
                        if (OnMouseOver != null) OnMouseOver(this, new JsInputEventArgs(param));
                        break;
                    case JSEvent.onmouseup:
                        if (OnMouseUp != null) OnMouseUp(this, new JsInputEventArgs(param));
                        break;
                    case JSEvent.onmousewheel:
                        if (OnMouseWheel != null) OnMouseWheel(this, EventArgs.Empty);
                        break;
                    case JSEvent.onscroll:
                        if (OnScroll != null) OnScroll(this, EventArgs.Empty);
                        break;
                    case JSEvent.onselect:
                        if (OnSelect != null) OnSelect(this, EventArgs.Empty);
                        break;
                    case JSEvent.onreset:
                        if (OnReset != null) OnReset(this, EventArgs.Empty);
                        break;
                    case JSEvent.onsubmit:
                        if (OnSubmit != null) OnSubmit(this, EventArgs.Empty);
                        break;
                }
            }
        }

        /// <summary>
        /// Backed by innerHTML. The getter swaps only the exact lowercase "&lt;br&gt;"; other
        /// spellings such as "&lt;br/&gt;" stay as markup in the returned string.
        /// </summary>
        public virtual string Text
        {
            get
            {
                // Order matters: "<br>" is turned into a line break before decoding. An encoded
                // "&lt;br&gt;" therefore comes back as the literal text "<br>" and not as a line
                // break.
                return System.Net.WebUtility.HtmlDecode(this[ElementProperty.innerHTML].ToString().Replace("<br>", "\r\n"));
            }
            set
            {
                // Encoding happens before the newline swap, so any markup in the value stays text
                // and only the inserted "<br>" becomes a tag. Example: "a<b\r\nc" is stored as
                // "a&lt;b<br>c".
                this[ElementProperty.innerHTML] = System.Net.WebUtility.HtmlEncode(value).Replace("\r\n", "<br>"); 
            }
        }

        #endregion


        /// <summary>
        /// The new element comes from ScriptHandler.CreateElement and is wrapped in a JSobject
        /// before it is sent to appendChild. As a result it becomes this element's last child,
        /// which the generic overload relies on.
        /// </summary>
        public void AppendTag(string tag)
        {
            ScriptHandler.ExecuteMethod("appendChild", new JSobject(ScriptHandler.CreateElement(tag)));
        }

        /// <summary>
        /// Returns default(T), null for reference types, when the id is already in
        /// Document.Elements or T does not derive from Element. Both checks run before anything is
        /// appended, so a rejected call changes nothing. For example,
        /// AppendTag&lt;Element&gt;("div", "box") with "box" unused appends a div, gives it id
        /// "box", and returns the result of looking that id up.
        /// </summary>
        public T AppendTag<T>(string tag, string id)
        {
            if (Document.Elements.IsExist(id)) return default(T);
            if (!typeof(Element).IsAssignableFrom(typeof(T))) return default(T);
            AppendTag(tag);
            // The id has to be set before the lookup below, because the lookup finds the new child
            // only by this id.
            LastChild[ElementProperty.id.ToString()] = id;
            return Document.GetElementsById<T>(id);
        }


        #region Events

        /// <summary>
        /// Adding a handler here does not reach the script side by itself; UpdateRemoteEvents must
        /// run afterwards for the event to be hooked.
        /// </summary>
        public event EventHandler OnBlur;

        public event EventHandler OnChange;

        public event EventHandler OnContextMenu;

        public event EventHandler OnFocus;

        public event EventHandler OnFormChange;

        public event EventHandler OnFormInput;

        public event EventHandler OnInput;

        public event EventHandler OnInvalid;

        public event EventHandler OnReset;

        public event EventHandler OnSelect;

        public event EventHandler OnSubmit;

        /// <summary>
        /// The key, click, double-click and mouse button or motion events use JsInputEventHandler;
        /// this is the same set that DoEvent fills with JsInputEventArgs.
        /// </summary>
        public event JsInputEventHandler OnKeyDown;

        public event JsInputEventHandler OnKeyPress;

        public event JsInputEventHandler OnKeyUp;

        public event JsInputEventHandler OnClick;

        public event JsInputEventHandler OnDblClick;

        public event EventHandler OnDrag;

        public event EventHandler OnDragEnter;

        public event EventHandler OnDragEnd;

        public event EventHandler OnDragLeave;

        public event EventHandler OnDragOver;

        public event EventHandler OnDragStart;

        public event EventHandler OnDrop;

        public event JsInputEventHandler OnMouseDown;

        public event JsInputEventHandler OnMouseMove;

        public event JsInputEventHandler OnMouseOut;

        public event JsInputEventHandler OnMouseOver;

        public event JsInputEventHandler OnMouseUp;

        public event EventHandler OnMouseWheel;

        public event EventHandler OnScroll;
        #endregion
        /// <summary>
        /// Calls SetEvent once for each event that currently has at least one subscriber. Events
        /// with no subscribers get no call, so removing every handler of an event does not unhook
        /// it here.
        /// </summary>
        public virtual void UpdateRemoteEvents()
        {
            #region Events
            if (OnBlur != null) ScriptHandler.SetEvent(JSEvent.onblur);
            if (OnChange != null) ScriptHandler.SetEvent(JSEvent.onchange);
            if (OnContextMenu != null) ScriptHandler.SetEvent(JSEvent.oncontextmenu);
            if (OnFocus != null) ScriptHandler.SetEvent(JSEvent.onfocus);
            if (OnFormChange != null) ScriptHandler.SetEvent(JSEvent.onformchange);
            if (OnFormInput != null) ScriptHandler.SetEvent(JSEvent.onforminput);
            if (OnInput != null) ScriptHandler.SetEvent(JSEvent.oninput);
            if (OnInvalid != null) ScriptHandler.SetEvent(JSEvent.oninvalid);
            if (OnReset != null) ScriptHandler.SetEvent(JSEvent.onreset);
            if (OnSelect != null) ScriptHandler.SetEvent(JSEvent.onselect);
            if (OnSubmit != null) ScriptHandler.SetEvent(JSEvent.onsubmit);
            // The ten input events also pass JsInputEventArgs.Args() and Query(). These are the
            // same ten events for which DoEvent builds JsInputEventArgs from param.
            if (OnKeyDown != null) ScriptHandler.SetEvent(JSEvent.onkeydown, JsInputEventArgs.Args(), JsInputEventArgs.Query());
            if (OnKeyPress != null) ScriptHandler.SetEvent(JSEvent.onkeypress, JsInputEventArgs.Args(), JsInputEventArgs.Query());
            if (OnKeyUp != null) ScriptHandler.SetEvent(JSEvent.onkeyup, JsInputEventArgs.Args(), JsInputEventArgs.Query());
            if (OnClick != null) ScriptHandler.SetEvent(JSEvent.onclick, JsInputEventArgs.Args(), JsInputEventArgs.Query());
            if (OnDblClick != null) ScriptHandler.SetEvent(JSEvent.ondblclick, JsInputEventArgs.Args(), JsInputEventArgs.Query());
            if (OnDrag != null) ScriptHandler.SetEvent(JSEvent.ondrag);
            if (OnDragEnd != null) ScriptHandler.SetEvent(JSEvent.ondragend);
            if (OnDragEnter != null) ScriptHandler.SetEvent(JSEvent.ondragenter);
            if (OnDragLeave != null) ScriptHandler.SetEvent(JSEvent.ondragleave);
            if (OnDragOver != null) ScriptHandler.SetEvent(JSEvent.ondragover);
            if (OnDragStart != null) ScriptHandler.SetEvent(JSEvent.ondragstart);
            if (OnDrop != null) ScriptHandler.SetEvent(JSEvent.ondrop);
            if (OnMouseDown != null) ScriptHandler.SetEvent(JSEvent.onmousedown, JsInputEventArgs.Args(), JsInputEventArgs.Query());
            if (OnMouseMove != null) ScriptHandler.SetEvent(JSEvent.onmousemove, JsInputEventArgs.Args(), JsInputEventArgs.Query());
            if (OnMouseOut != null) ScriptHandler.SetEvent(JSEvent.onmouseout, JsInputEventArgs.Args(), JsInputEventArgs.Query());
            if (OnMouseOver != null) ScriptHandler.SetEvent(JSEvent.onmouseover, JsInputEventArgs.Args(), JsInputEventArgs.Query());
            if (OnMouseUp != null) ScriptHandler.SetEvent(JSEvent.onmouseup, JsInputEventArgs.Args(), JsInputEventArgs.Query());
            if (OnMouseWheel != null) ScriptHandler.SetEvent(JSEvent.onmousewheel);
            if (OnScroll != null) ScriptHandler.SetEvent(JSEvent.onscroll);
            #endregion
            // The element is handed to Document.NewEventElement only when ScriptHandler.EventId is
            // non-null. If EventId is null, no hand-off happens, even after SetEvent calls above.
            if (ScriptHandler.EventId != null) Document.NewEventElement(this);
        }
    }
}
