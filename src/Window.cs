/*
 * Wraps the browser window object: each property forwards to a script property named by its
 * WindowProperty member, and each method runs the window function of the same name. Getters ask
 * for a specific type and unbox the result; setters send the value untyped through the indexer.
 * Only Confirm and Prompt wait for an answer from the page.
 */
using System;

namespace Scot
{
	/// <summary>
	/// https://developer.mozilla.org/en-US/docs/Web/API/window
	/// </summary>
	public class Window : JSobject
	{
		public Window(string reference) :
			base(reference)
		{
		}

		/// <summary>
		/// The member name is used as the property name exactly as spelled, so WindowProperty
		/// members must match the page's casing, as in innerHeight.
		/// </summary>
		public object this[WindowProperty property]
		{
			get { return ScriptHandler.GetProperty(property.ToString()); }
			set { ScriptHandler.SetProperty(property.ToString(), value); }
		}

		/// <summary>
		/// Read-only: the type tells the script handler what to convert the reply into, and the
		/// boxed result must be of that type for the property casts to succeed.
		/// </summary>
		public object this[WindowProperty property, Type type]
		{
			get { return ScriptHandler.GetProperty(property.ToString(), type); }
		}

		public bool Closed { get { return (bool)this[WindowProperty.closed, typeof(bool)]; } set { this[WindowProperty.closed] = value; } }

		public string DefaultStatus { get { return (string)this[WindowProperty.defaultStatus, typeof(string)]; } set { this[WindowProperty.defaultStatus] = value; } }

		public int InnerHeight { get { return (int)this[WindowProperty.innerHeight, typeof(int)]; } set { this[WindowProperty.innerHeight] = value; } }
		public int InnerWidth { get { return (int)this[WindowProperty.innerWidth, typeof(int)]; } set { this[WindowProperty.innerWidth] = value; } }

		Location fLocation;
		public Location Location
		{
			get
			{
				// Created on first use and cached, so every later read returns the same Location,
				// which shares this window's Document.
				if (fLocation == null)
				{
					fLocation = new Location(ScriptHandler.GetPropertyReference("location"));
					fLocation.Document = Document;
				}
				return fLocation;
			}
		}

		public string name { get { return (string)this[WindowProperty.name, typeof(string)]; } set { this[WindowProperty.name] = value; } }

		public int OuterHeight { get { return (int)this[WindowProperty.outerHeight, typeof(int)]; } set { this[WindowProperty.outerHeight] = value; } }
		public int OuterWidth { get { return (int)this[WindowProperty.outerWidth, typeof(int)]; } set { this[WindowProperty.outerWidth] = value; } }

		public int PageXOffset { get { return (int)this[WindowProperty.pageXOffset, typeof(int)]; } set { this[WindowProperty.pageXOffset] = value; } }
		public int PageYOffset { get { return (int)this[WindowProperty.pageYOffset, typeof(int)]; } set { this[WindowProperty.pageYOffset] = value; } }

		public int ScreenLeft { get { return (int)this[WindowProperty.screenLeft, typeof(int)]; } set { this[WindowProperty.screenLeft] = value; } }
		public int ScreenTop { get { return (int)this[WindowProperty.screenTop, typeof(int)]; } set { this[WindowProperty.screenTop] = value; } }
		public int ScreenX { get { return (int)this[WindowProperty.screenX, typeof(int)]; } set { this[WindowProperty.screenX] = value; } }
		public int ScreenY { get { return (int)this[WindowProperty.screenY, typeof(int)]; } set { this[WindowProperty.screenY] = value; } }

		public string Status { get { return (string)this[WindowProperty.status, typeof(string)]; } set { this[WindowProperty.status] = value; } }
		public string Top { get { return (string)this[WindowProperty.top, typeof(string)]; } set { this[WindowProperty.top] = value; } }

		public void Alert(string msg) { ScriptHandler.ExecuteMethod("alert", msg); }
		public void Blur() { ScriptHandler.ExecuteMethod("blur"); }

		public void ClearInterval() { ScriptHandler.ExecuteMethod("clearInterval"); }
		public void ClearTimeout() { ScriptHandler.ExecuteMethod("clearTimeout"); }
		public void Close() { ScriptHandler.ExecuteMethod("close"); }
		/// <summary>
		/// Waits for the user's answer; only the exact text "true" counts as confirmed, and
		/// anything else gives false.
		/// </summary>
		public bool Confirm() { return ScriptHandler.ExecuteBlockingFunction("confirm") == "true"; }
		public void CreatePopup() { ScriptHandler.ExecuteMethod("createPopup"); }
		public void Focus() { ScriptHandler.ExecuteMethod("focus"); }
		public void MoveBy(int x, int y) { ScriptHandler.ExecuteMethod("moveBy", x, y); }
		public void MoveTo(int x, int y) { ScriptHandler.ExecuteMethod("moveTo", x, y); }
		/// <summary>
		/// All arguments are passed through as given, in order.
		/// </summary>
		public void Open(params object[] param) { ScriptHandler.ExecuteMethod("open", param); }
		public void Print() { ScriptHandler.ExecuteMethod("print"); }
		/// <summary>
		/// Returns the page's reply text as it arrives.
		/// </summary>
		public string Prompt(string message) { return ScriptHandler.ExecuteBlockingFunction("prompt", message); }
		public void ResizeBy(int x, int y) { ScriptHandler.ExecuteMethod("resizeBy", x, y); }
		public void ResizeTo(int x, int y) { ScriptHandler.ExecuteMethod("resizeTo", x, y); }
		public void ScrollBy(int x, int y) { ScriptHandler.ExecuteMethod("scrollBy", x, y); }
		public void ScrollTo(int x, int y) { ScriptHandler.ExecuteMethod("scrollTo", x, y); }
		public void SetInterval(int interval) { ScriptHandler.ExecuteMethod("setInterval", interval); }

		public void SetTimeout(int timeout) { ScriptHandler.ExecuteMethod("setTimeout", timeout); }
	}

}
