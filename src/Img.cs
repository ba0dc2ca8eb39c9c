/*
 * Maps an image element's attributes onto typed properties and relays its abort, error and load
 * events. Reads go through lenient converters, so "12px" in height reads as 12 and an unknown
 * align value falls back to the enum's first member. UpdateRemoteEvents registers only the events
 * that have a subscriber, and DoEvent turns an incoming event name back into the matching C#
 * event.
 */
using System;

namespace Scot
{
	public class Img : Element
	{
		public Img(String reference) : base(reference) { }

		public Img() : base() { }

		public Align align{get { return HTMLConvert.ToEnum<Align>(this["align"]); } set{this["align"] = HTMLConvert.ToStr(value);}}
		public string Alt { get{return this["alt"];}set{this["alt"]=value;}}
		public int Border { get { return HTMLConvert.ToInt(this["border"]); }set{this["border"]=value.ToString();}}
		public bool complete { get { return ScriptHandler.FromHtmlValue<bool>(this["complete"]); } set { this["complete"] = value.ToString(); } }
		public int Height { get{return HTMLConvert.ToInt(this["height"]);}set{this["height"]=value.ToString();}}
		public int Hspace { get { return HTMLConvert.ToInt(this["hspace"]); }set{this["hspace"]=value.ToString();}}
		public string longDesc { get{return this["longDesc"];}set{this["longDesc"]=value;}}
		public string Name { get{return this["name"];}set{this["name"]=value;}}
		public String Src { get{return this["src"];}set{this["src"]=value;}}

		public bool UseMap { get { return ScriptHandler.FromHtmlValue<bool>(this["useMap"]); }set{this["useMap"]=value.ToString();}}
		public int Vspace { get { return HTMLConvert.ToInt(this["vspace"]); }set{this["vspace"]=value.ToString();}}

		public int width { get{return HTMLConvert.ToInt(this["width"]);}set{this["width"]=value.ToString();}}

		public event EventHandler OnAbort;
		public event EventHandler OnError;
		public event EventHandler OnLoad;

		public override void UpdateRemoteEvents()
		{
			if (OnAbort!=null)
				ScriptHandler.SetEvent(JSEvent.onabort);
			if (OnError!=null)
				ScriptHandler.SetEvent(JSEvent.onerror);
			if (OnLoad != null)
				ScriptHandler.SetEvent(JSEvent.onload);
			base.UpdateRemoteEvents();
		}

		public override void DoEvent(string eventName, string param)
		{
			JSEvent jsEvent;
			// The name must match a JSEvent member exactly, since this TryParse overload is
			// case-sensitive; only onerror gets JsInputEventArgs built from param, and the other
			// two get EventArgs.Empty.
			if (Enum.TryParse<JSEvent>(eventName, out jsEvent))
			{
				switch (jsEvent)
				{
				case JSEvent.onabort:
					if (OnAbort != null)
						OnAbort(this, EventArgs.Empty);
					break;
				case JSEvent.onerror:
					if (OnError != null)
						OnError(this, new JsInputEventArgs(param));
					break;
				case JSEvent.onload:
					if (OnLoad != null)
						OnLoad(this, EventArgs.Empty);
					break;
				}
			}
			// Runs for every name, whether or not it was handled here, so the base class still
			// sees these three events.
			base.DoEvent(eventName, param);
		}
	}
}
