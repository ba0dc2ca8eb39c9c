/*
 * Converts between the text the page reports and .NET values, tolerating unit suffixes and mixed
 * casing instead of failing.
 */
using System;
using System.Globalization;

namespace Scot
{
	class HTMLConvert
	{
		/// <summary>
		/// Matches after turning '-' into '_', ignoring case, so "table-cell" finds table_cell;
		/// with no match the first declared value is returned.
		/// </summary>
		public static T ToEnum<T>(string s)
		{
			s = s.Replace('-', '_');
			T res = default(T);
			int x = 0;
			foreach (T o in Enum.GetValues(typeof(T)))
			{
				if (String.Compare(o.ToString(), s, StringComparison.InvariantCultureIgnoreCase) == 0)
					return o;
				if (x++ == 0)
					res = o;
			}
			return res;
		}

		/// <summary>
		/// Reverse of ToEnum: '_' becomes '-' and only the first letter is lowercased, so Middle
		/// gives "middle" and table_cell gives "table-cell".
		/// </summary>
		public static string ToStr(object o)
		{
			string s=o.ToString();
			return Lowerize(s.Replace('_', '-'));
		}

		public static string Lowerize(string s)
		{
			if (s.Length > 0 && s[0]>='A' && s[0]<='Z')
				return Char.ToLower(s[0]) + s.Substring(1);
			return s;
		}

		public static int ToInt(string str)
		{
			int res;
			if (int.TryParse(str,out res))
				return res;
			// The fallback keeps the leading digits and stops at the first other character: "12px"
			// gives 12, and "-5px" gives -5.
			res=0;
			int sign=1;
			foreach(char c in str)
			{
				if (c == '-' && res == 0)
					sign=-1;
				else if (c < '0' || c > '9')
					return res*sign;
				else
					res=res*10+c-'0';
			}
			return res*sign;
		}

		/// <summary>
		/// Reads a colour by name, as #rrggbb, or in the rgb() and rgba() notation that the page
		/// gives back for a colour set by value.
		/// </summary>
		public static System.Drawing.Color ToColor(string str)
		{
			if (!str.StartsWith("rgb"))
				return System.Drawing.ColorTranslator.FromHtml(str);
			string[] parts = str.Substring(str.IndexOf('(') + 1).TrimEnd(')').Split(',');
			// Alpha arrives as 0 to 1; "rgba(255, 0, 0, 0.5)" gives 0.5 × 255 = 127.5, rounded to
			// 128.
			int alpha = parts.Length > 3 ? (int)Math.Round(ToDouble(parts[3]) * 255) : 255;
			return System.Drawing.Color.FromArgb(alpha, ToInt(parts[0]), ToInt(parts[1]), ToInt(parts[2]));
		}

		public static double ToDouble(string str)
		{
			double res;
			if (double.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out res))
				return res;
			return 0;
		}

		public static string ToStr(double value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
		
	}
}
