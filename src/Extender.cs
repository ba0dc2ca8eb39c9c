using System;
using System.Text;

namespace Scot {
  /// <summary>
  /// This class is used to extend the string and array classes with
  /// some extra methods.
  /// </summary>
  static class Extender {

    /// <summary>
    /// Returns a section of an anrray.
    /// </summary>
    /// <typeparam name="T">The element type of the array</typeparam>
    /// <param name="data">The array from which the piece is returned.</param>
    /// <param name="index">The first array index of the array piece.</param>
    /// <param name="length">The number of elements in the array piece.</param>
    /// <returns>An array containing the portion.</returns>
    public static T[] SubArray<T>(this T[] data, int index, int length) {
      // Throws when index plus length runs past the end of data.
      T[] result = new T[length];
      Array.Copy(data, index, result, 0, length);
      return result;
    }

    /// <summary>
    /// Return a string containing the right characters of a string starting from another one.
    /// </summary>
    /// <param name="str">The path string.</param>
    /// <param name="length">Position to start from</param>
    /// <returns>The extracted string.</returns>
    public static string Right(this string str, int length) {
      // Takes the last length characters, so "007".Right(2) gives "07"; throws when length exceeds
      // the string.
      return str.Substring(str.Length - length, length);
    }

    /// <summary>
    /// Return a string containing the left characters of a string cutting off the right ones.
    /// </summary>
    /// <param name="str">The path string.</param>
    /// <param name="length">Position to start cutting from</param>
    /// <returns>The extracted string.</returns>
    public static string RightClip(this string str, int length) {
      // Drops the last length characters, so "abc.js".RightClip(3) gives "abc".
      return str.Substring(0, str.Length - length);
    }

    /// <summary>
    /// Escapes the string as specified for EcmaScript.
    /// </summary>
    /// <param name="src">String to convert.</param>
    /// <returns>Escaped string.</returns>
    public static string Escape(this string src) {
      StringBuilder dest = new StringBuilder();
      int end = 0;
      int start = 0;
      foreach (char c in src) {
        // Only control characters, backslash and both quote kinds are escaped; all else is copied
        // in runs.
        if (c < ' ' || c == '\\' || c == '\'' || c == '"') {
          if (end > start)
            dest.Append(src.Substring(start, end - start));
          switch (c) {
            case '\b': dest.Append(@"\b"); break;
            case '\t': dest.Append(@"\t"); break;
            case '\n': dest.Append(@"\n"); break;
            case '\v': dest.Append(@"\v"); break;
            case '\f': dest.Append(@"\f"); break;
            case '\r': dest.Append(@"\r"); break;
            case '\\': dest.Append(@"\\"); break;
            case '\'': dest.Append(@"\'"); break;
            case '"': dest.Append(@"\"""); break;
            // Other control characters become three-digit octal, so char 1 becomes \001.
            default: dest.Append(@"\" + ("00" + Convert.ToString((int)c, 8)).Right(3)); break;
          }
          start = end + 1;
        }
        end++;
      }
      // When nothing needed escaping, the same string is returned without copying.
      if (start == 0)
        return src;
      dest.Append(src.Substring(start, end - start));
      return dest.ToString();
    }

    /// <summary>
    /// Counts the number of ocurrences of a string in another.
    /// </summary>
    /// <param name="text">The text containing the pattern.</param>
    /// <param name="pattern">The pattern searched for.</param>
    /// <returns>Number of pattern ocurrences.</returns>
    public static int CountStringOccurrences(string text, string pattern) {
      // Loop through all instances of the specified pattern in the string text .
      int count = 0;
      int index = 0;
      // Matches do not overlap: "aaa" holds "aa" once; an empty pattern never ends the loop.
      while ((index = text.IndexOf(pattern, index)) != -1) {
        index += pattern.Length;  // jump to the end of the found pattern and search on there
        count++;
      }
      return count;
    }
  } // static class Extender
}
