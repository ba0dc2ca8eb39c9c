using System;
using System.Collections.Generic;
using System.Threading;

namespace Scot
	{
	// A Document is an abstraction of the the JavaScript "document" object.
	// It provides a collection of methods and properties that do not reference
	// a specific element on the page and are document global.  There are more
	// method tho, and many specific methods that deal with an element and are
	// provided in the Element class.

	public class Document : Node
		{																// Represents the document
		/// <summary>
		/// Started in OnCreate. It runs until the socket handler reports a disconnect.
		/// </summary>
		private Thread Execution;										// The background loop that moves messages
		private WebSocketDataHandler Handler;
		public Document()
			{
			// Node exposes a Document member, and the document points it at itself so shared Node
			// code can reach the owner.
			Document = this;
			}

		/// <summary>
		/// The script handler and socket handler are set before the thread starts because
		/// MessageLoop reads Handler at once.
		/// </summary>
		public void OnCreate(WebSocketDataHandler handler)
			{
			ScriptHandler = new ScriptHandler(this, "document");
			Handler = handler;
			Execution = new Thread(MessageLoop);
			Execution.Start();
			}

		#region Private data members
																	// Get a list of all the elements inserted into the DOM.

		ElementCollection fElements;									// Lists the elements in the document
		private Element fBody;											// Cached
		private Window fWindow;												// Cached
		private StringCollection fParameters;							// parsed from the url
		public ElementCollection Elements
			{ get { if (fElements == null) fElements = new ElementCollection(this); return fElements; } }

		/// <summary>
		/// Parsed once from Url and cached. "page?a=1&amp;b=2" gives "a=1" and "b=2". With no '?',
		/// the collection holds one empty string.
		/// </summary>
		public StringCollection Parameters
			{
			get
				{
				if (fParameters == null)
					{												// Use the URL to extract ? value=xx pairs
                    string url  = Url;
                    int index = url.IndexOf('?');
                    if (index >= 0)
                        url = url.Substring(index+1);
                    else
                        url = "";
					fParameters = new StringCollection(url.Split(new char[] { '&' }));
					}
				return fParameters;
				}
			}
		#endregion

		#region Get Elemnent By ...

		// These replicate the the get by Id, get by tag name and they will work
		// for enumerating any element where the language allows the default
		// constructor to use a default tag name.  Tags can be changed.
		// GetElementsById returns null if the element has not been created in the DOM tree using
		// CreateElement.

		public T GetElementsById<T>(string id)
			{												//	if java script knows the element we can return a ref object
			return (T)(object)Elements[id, typeof(T)];
			}

		public Collection<T> GetElementsByTagName<T>(string tag)
			{
			return new Collection<T>(this, "getElementsByTagName", tag);
			}

		#endregion

		#region CreateElement

		// These replicate the the javasript createElement(), we 
		// create a object in the client (with the default constructor) and
		// tell the java script to create an element as well.  It they share
		// the same "id."
		public T CreateElement<T>()
			{									// Ask JavaScript to create an element, and return an entry
			// T needs a public parameterless constructor and must derive from Element, or this
			// line throws.
			Element e = (Element)typeof(T).GetConstructor(new Type[0]).Invoke(new object[0]);
			if (e.DefaultTag == null) Exception("CreateElement. Can't create abstract element.");
			// Document is set before Create and OnAfterCreation so those calls can reach the
			// owning document.
			e.Document = this;
			e.ScriptHandler.Create(this, "createElement", e.DefaultTag);
			e.OnAfterCreation();
			return (T)(object)e;							// Create the client side accessor
			}

		/// <summary>
		/// Same as the overload above, but the caller names the tag, so DefaultTag is not checked.
		/// </summary>
		public T CreateElement<T>(string Tag)
			{									// Ask JavaScript to create an element, and return an entry
			Element e = (Element)typeof(T).GetConstructor(new Type[0]).Invoke(new object[0]);
			e.Document = this;
			e.ScriptHandler.Create(this, "createElement", Tag);
			e.OnAfterCreation();
			return (T)(object)e;							// Create the client side accessor
			}
		#endregion

		#region JavaScript Properties

		// These replicate the the corresponding javasript property

		public Element Anchors
			{
			get
				{
				Element anchors = new Element(this.ScriptHandler.GetPropertyReference("anchors"));
				anchors.Document = this;
				return anchors;
				}
			}

		public Element Body
			{												// Read-only, returns the body element
			get
				{
				if (fBody == null)							// Find the body of the document
					{
					// Fetched from the browser on first use only. Later reads return this cached
					// element.
					fBody = new Element(this.ScriptHandler.GetPropertyReference("body"));
					fBody.Document = this;
					}
				return fBody;
				}
			}

		public string Cookie
			{
			get { return this["cookie"]; }
			}

		public string Domain
			{
			get { return this["domain"]; }
			}

		public string Referrer
			{
			get { return this["referrer"]; }
			}

		public string Title
			{
			get { return this["title"]; }
			set { this["title"] = value; }
			}

		public string Url
			{
			get { return this["URL"]; }
			}

		public Window Window
			{
			get
				{
				if (fWindow == null)
					{
                    fWindow = new Window("window");
					fWindow.Document = this;
					}
				return fWindow;
				}
			}
		#endregion

		#region MessageLoop
		/// <summary>
		/// Guards Fifo. Received, MessageLoop and WaitResponce all take messages in or out under
		/// this lock.
		/// </summary>
		private readonly object _locker = new object();
		private List<string> Fifo = new List<string>();				// Responces from javascript to be processed one at a time

		/// <summary>
		/// Runs on its own thread, so handlers raised from here run off the application thread.
		/// </summary>
		public void MessageLoop()								// The router move messages to java script
			{
            string message;
            int length;
            while (Handler.Connected)
                {
                try
                    {
                    message = null;
                    lock (_locker)
                        {
                        length = Fifo.Count;
                        if (length > 0)
                            {
                            message = Fifo[0];
                            Fifo.RemoveAt(0);
                            }
                        }
                    // The 1 ms sleep keeps an empty queue from spinning a core.
                    if (length == 0) Thread.Sleep(1);				// if we are here have some patience
                    else ProcessMessage(message);
                    }
                catch (JsException e)
                    {
                    ReportError(e.Message, ExceptionSource.Javascript, "Javascrript error:");
                    }
                catch (Exception e)
                    {
                    ReportError(e.Message, ExceptionSource.Server, "Server error:");
                    }
                }
            OnDisconnect();
            }

        /// <summary>
        /// An event whose Id equals this name is raised on the document itself, not on an element.
        /// </summary>
        static string Name = "Window";
		private List<Node> Nodes = new List<Node>();				// Elements to update after connection
		private List<Element> EventSources = new List<Element>();	// List elements that have event sources

		// The messages that can get here are:
		// [Ee]#ID.Data												= DoEvent
		// ?#Data													= A failed eval call that required a response
		// Everything else just gets posted to the window
		// This comes in on the mesage thread not in the main application thread
		private void ProcessMessage(string message)
			{
			Debug.Emit("ProcessMessage("+message+")");

			// Messages carry a two-character prefix before the Id. "E#btn1.onclick:x" gives Id
			// "btn1", event "onclick" and param "x".
			int Index = message.IndexOf('.');
			String Id = Index>0 ? message.Substring(2, Index - 2) : "";

			if (message.StartsWith(ScriptHandler.Event))
				{
				int index = message.IndexOf(':', Index);
				// With no ':' after the dot, everything after the dot is the event name and the
				// param is empty.
				string eventName = index > Index ? message.Substring(Index + 1, index - Index - 1) : message.Substring(Index + 1);
				string param = index > Index ? message.Substring(index + 1) : "";
				if (Id.CompareTo(Name) == 0 || Id.CompareTo(Window.ScriptHandler.EventId) == 0) DoEvent(eventName, param);
				else
					{
					// Only the first element with a matching EventId gets the event.
					foreach (Element element in EventSources)
						{
						if (String.Compare(element.ScriptHandler.EventId, Id) == 0)
							{
							element.DoEvent(eventName, param);
							break;
							}
						}
					}
				}
			// Substring(2) strips the two-character prefix, leaving only the error text.
			else if (message.StartsWith(ScriptHandler.Fail))
				ReportError(message.Substring(2), ExceptionSource.Javascript, "JavaScript error:");
			else if (message.StartsWith(ScriptHandler.Exexption))
				ReportError(message.Substring(2), ExceptionSource.Javascript, "Browser error:");
			}

		/// <summary>
		/// Raises OnError; unless a handler marks the error handled, the page shows an alert.
		/// </summary>
		private void ReportError(string message, ExceptionSource source, string alert)
			{
			if (OnError != null)
				{
				ErrorEventArgs e = new ErrorEventArgs(message, source);
				OnError(this, e);
				if (e.Handled) return;
				}
			Window.Alert(alert + message);
			}

		void DoEvent(string eventName, string param)
			{
			JSEvent eventType;
			// Names that are not JSEvent members are ignored without notice.
			if (Enum.TryParse<JSEvent>(eventName, out eventType))
				{
				switch (eventType)
					{
					// Handlers are registered with the browser only after OnConnect, once the
					// remote end is known to be live.
					case JSEvent.OnConnect: OnConnect(); UpdateRemoteEvents(); break;
					case JSEvent.onafterprint: if (OnAfterPrint != null) OnAfterPrint(this, EventArgs.Empty); break;
					case JSEvent.onbeforeprint: if (OnBeforePrint != null) OnBeforePrint(this, EventArgs.Empty); break;
					case JSEvent.onbeforeunload: if (OnBeforeUnload != null) OnBeforeUnload(this, EventArgs.Empty); break;
					case JSEvent.onload: if (OnLoad != null) OnLoad(this, EventArgs.Empty); break;
					case JSEvent.onmessage: if (OnMessage != null) OnMessage(this, EventArgs.Empty); break;
					case JSEvent.onoffline: if (OnOffline != null) OnOffline(this, EventArgs.Empty); break;
					case JSEvent.ononline: if (OnOnline != null) OnOnline(this, EventArgs.Empty); break;
					case JSEvent.onpagehide: if (OnPageHide != null) OnPageHide(this, EventArgs.Empty); break;
					case JSEvent.onpageshow: if (OnPageShow != null) OnPageShow(this, EventArgs.Empty); break;
					case JSEvent.onpopstate: if (OnPopState != null) OnPopState(this, EventArgs.Empty); break;
					case JSEvent.onredo: if (OnRedo != null) OnRedo(this, EventArgs.Empty); break;
					case JSEvent.onresize: if (OnResize != null) OnResize(this, EventArgs.Empty); break;
					case JSEvent.onstorage: if (OnStorage != null) OnStorage(this, EventArgs.Empty); break;
					case JSEvent.onundo: if (OnUndo != null) OnUndo(this, EventArgs.Empty); break;
					case JSEvent.onunload: if (OnUnload != null) OnUnload(this, EventArgs.Empty); break;
					}
				}
			}
		#endregion

		#region Methods

		public void Exception(string message)
			{
			ReportError(message, ExceptionSource.Server, "Server error:");
			}

		protected virtual void OnConnect()
			{
			}
		protected virtual void OnDisconnect()
			{
			}

		/// <summary>
		/// Called from the socket side. Messages are queued and handled in order by MessageLoop or
		/// WaitResponce.
		/// </summary>
		public void Received(string data)
			{
			lock (_locker)
				Fifo.Add(data);
			}

		public void Eval(string data)
			{
			Handler.Send(this, data);								// Tell the web socket server to evaluate the string
			}

		/// <summary>
		/// This returns the text after msgToWait, or "" on timeout, so an empty reply cannot be
		/// told apart from no reply.
		/// </summary>
		public string WaitResponce(string msgToWait, TimeSpan timeout, bool blocking)
			{															// Evaluate the string and wait for a responce
			DateTime start = DateTime.Now;								// If for some reason we dont update the browser dont wait forever
			string Carry = null;
			do
				{
				lock (_locker)
					{
                    int index = 0;
					foreach (string mess in Fifo)
						{
						// Each Fifo.RemoveAt below is followed by return, throw or break, so the
						// enumerator is never advanced after the list changes.
						if (mess.StartsWith(msgToWait))					// Find the matching message
							{
							Carry = mess.Substring(msgToWait.Length);// Everything after matches
							Fifo.RemoveAt(index);					// Remove from the Fifo
							return Carry;							// Return result
							}
						// A failure anywhere ahead of the wanted reply is raised to the caller as
						// a JsException.
						if (mess.StartsWith(ScriptHandler.Fail))
							{                                       // Tell the owner
                            Fifo.RemoveAt(index);					// Remove from the Fifo
                            throw new JsException(mess.Substring(2));
							}
						// When blocking, each pass drops the message at the head of the queue if
						// it does not match.
						if (blocking)
							{
                            Fifo.RemoveAt(index);					// Remove from the Fifo
                            break;
							}
                        ++index;
						}
                    }
				Thread.Sleep(1);
				}
			while (DateTime.Now - start < timeout);
			return "";													// We didn't get an answer
			}
		#endregion

		public void OnNodeAdd(JSobject node)
			{										// Called whenever a element gets added to the document
			if (node is Element)
				Nodes.Add((Element)node);
			}											// so that we can remember ones that need on connect updates

		#region Events


		/// <summary>
		/// Tells the browser to report only the events that have server-side subscribers. They are
		/// hooked on the window, but onerror stays on the document: the boot script's window
		/// onerror already reports browser errors.
		/// </summary>
		public void UpdateRemoteEvents()
			{															// After we know the remote end is connected
			if (OnAfterPrint != null) Window.ScriptHandler.SetEvent(JSEvent.onafterprint);
			if (OnBeforePrint != null) Window.ScriptHandler.SetEvent(JSEvent.onbeforeprint);
			if (OnBeforeUnload != null) Window.ScriptHandler.SetEvent(JSEvent.onbeforeunload);
			if (OnError != null) ScriptHandler.SetEvent(JSEvent.onerror);
			if (OnHasChange != null) Window.ScriptHandler.SetEvent(JSEvent.onhaschange);
			if (OnLoad != null) Window.ScriptHandler.SetEvent(JSEvent.onload);
			if (OnMessage != null) Window.ScriptHandler.SetEvent(JSEvent.onmessage);
			if (OnOffline != null) Window.ScriptHandler.SetEvent(JSEvent.onoffline);
			if (OnOnline != null) Window.ScriptHandler.SetEvent(JSEvent.ononline);
			if (OnPageHide != null) Window.ScriptHandler.SetEvent(JSEvent.onpagehide);
			if (OnPageShow != null) Window.ScriptHandler.SetEvent(JSEvent.onpageshow);
			if (OnPopState != null) Window.ScriptHandler.SetEvent(JSEvent.onpopstate);
			if (OnRedo != null) Window.ScriptHandler.SetEvent(JSEvent.onredo);
			if (OnResize != null) Window.ScriptHandler.SetEvent(JSEvent.onresize);
			if (OnStorage != null) Window.ScriptHandler.SetEvent(JSEvent.onstorage);
			if (OnUndo != null) Window.ScriptHandler.SetEvent(JSEvent.onundo);
			if (OnUnload != null) Window.ScriptHandler.SetEvent(JSEvent.onunload);
			UpdateElementsEvents();
			}

		private void UpdateElementsEvents()
			{
			foreach (Node node in Nodes)
				{
				if (node is Element) ((Element)node).UpdateRemoteEvents();
				}
			// Cleared so each node is updated once. Nodes added later are queued again through
			// OnNodeAdd.
			Nodes.Clear();
			}
		#endregion

		#region Event handlers

		public event EventHandler OnAfterPrint;
		public event EventHandler OnBeforePrint;
		public event EventHandler OnBeforeUnload;
		public event ErrorEventHandler OnError;
		public event EventHandler OnHasChange;
		public event EventHandler OnLoad;
		public event EventHandler OnMessage;
		public event EventHandler OnOffline;
		public event EventHandler OnOnline;
		public event EventHandler OnPageHide;
		public event EventHandler OnPageShow;
		public event EventHandler OnPopState;
		public event EventHandler OnRedo;
		public event EventHandler OnResize;
		public event EventHandler OnStorage;
		public event EventHandler OnUndo;
		public event EventHandler OnUnload;
		/// <summary>
		/// Adding the same element twice is ignored, so each source appears once in EventSources.
		/// </summary>
		public void NewEventElement(Element element)
			{											// We have a single event source,  we don't know the case
			if (EventSources.IndexOf(element) < 0)		// where identical elements will have a event response
				EventSources.Add(element);
			}
		#endregion
		}
	}
