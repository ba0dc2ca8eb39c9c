/*
 * Script-side handles for a text measurement and for image data; Width parses leniently, so a
 * reported "12.5" reads as 12.
 */
namespace Scot
{
	public class MeasureText : JSobject
	{
		public MeasureText() { }
		public MeasureText(string reference) : base(reference) { }
		public int Width { get { return HTMLConvert.ToInt(ScriptHandler.GetProperty("width")); } }
	}

	public class ImageData : JSobject
	{
		public ImageData() { }
		public ImageData(string reference) : base(reference) { }
	}
}
