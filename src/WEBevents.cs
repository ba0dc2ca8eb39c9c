/*
 * Carries event data from the page as one string of fields joined by ">>". Query builds the script
 * expression that produces that string, and the JsInputEventArgs properties read the fields back
 * by position, so both must keep the same order.
 */
using System;

namespace Scot
{
	public class JsEventArgs : EventArgs
	{
		protected static string Concat="+'>>'+";
		protected static String[] Splits={">>"};

		protected string[] Fields;
		public JsEventArgs(string param)
		{
			Fields = param.Split(Splits, StringSplitOptions.None);
		}
	}

	public class JsInputEventArgs : JsEventArgs
	{
		public JsInputEventArgs(string param) : base(param)
		{
			Fields = param.Split(Splits, StringSplitOptions.None);
		}

		public static string Args()
		{
			return "'event',";
		}

		public static string Query()
		{
			// Each part reads one event property, and ||0 gives 0 when a value is missing;
			// "false>>0>>10>>20>>false>>false>>110>>220>>false" gives ClientX 10 and ScreenX 110.
			return "+event.altKey.toString()" +
				Concat +
				"(event.button||0).toString()" +
				Concat +
				"(event.clientX||0).toString()" +
				Concat +
				"(event.clientY||0).toString()" +
				Concat +
				"event.ctrlKey.toString()" +
				Concat +
				"event.metaKey.toString()" +
				Concat +
				"(event.screenX||0).toString()" +
				Concat +
				"(event.screenY||0).toString()" +
				Concat +
				"event.shiftKey.toString()";
		}

		public bool AltKey { get { return Convert.ToBoolean(Fields[0]); } }
		/// <summary>
		/// Convert.ToInt32 throws on non-numeric text, while the coordinates go through the lenient
		/// HTMLConvert.ToInt.
		/// </summary>
		public int Button { get { return Convert.ToInt32(Fields[1]); } }
		public int ClientX { get { return HTMLConvert.ToInt(Fields[2]); } }
		public int ClientY { get { return HTMLConvert.ToInt(Fields[3]); } }
		public bool CtrlKey { get { return Convert.ToBoolean(Fields[4]); } }
		public bool MetaKey { get { return Convert.ToBoolean(Fields[5]); } }
		public int ScreenX { get { return HTMLConvert.ToInt(Fields[6]); } }
		public int ScreenY { get { return HTMLConvert.ToInt(Fields[7]); } }
		public bool ShiftKey { get { return Convert.ToBoolean(Fields[8]); } }
	}
}
