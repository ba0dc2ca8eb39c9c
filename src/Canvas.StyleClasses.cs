/*
 * Wraps canvas style values as script-side objects: SolidFill hands a colour's HTML text to the
 * base as its reference, and CanvasFont rebuilds its whole font string whenever its size or family
 * changes.
 */
using System.Drawing;

namespace Scot
{
	public class FillStyle : JSobject
	{
		public FillStyle(string reference) : base(reference) { }
	}

	public class SolidFill : FillStyle
	{
		public SolidFill(Color color)
			: base(ScriptHandler.ToHtmlValue(color))
		{
		}
		public Color Color { get { return ScriptHandler.GetValue<Color>(); } }
	}

	public class Pattern : JSobject
	{
		public Pattern() { }
		public Pattern(string reference) : base(reference) { }
	}

	public class Gradient : JSobject
	{
		public Gradient() { }
		public Gradient(string reference) : base(reference) { }
	}

	public class CanvasFont : JSobject
	{
		string fFamily;
		public string Family { get { return fFamily; } set { fFamily = value; Update(); } }
		float fSize;
		public float Size { get { return fSize; } set { fSize = value; Update(); } }

		/// <summary>
		/// Sends the size text, a space, then the family; both setters call this, so setting Family
		/// before Size sends the default size of 0.
		/// </summary>
		void Update()
		{
			ScriptHandler.SetValue(ScriptHandler.MetricToStr(fSize)+' '+fFamily);
		}
	}
}
