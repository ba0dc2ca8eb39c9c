/*
 * Finds the value in "key=value" lines by key, ignoring case.
 */
using System;

namespace Scot
{
    public class StringCollection
    {
        private string[] Lines;

        public StringCollection(string[] text)
        {
            this.Lines = text;
        }

        public string this[string key]
        {
            get
            {
                // Appending '=' keeps "ab" from matching "abc=1"; for key "Host", the line
                // "host=x" gives "x".
                key = key + '=';
                foreach (string i in Lines)
                    if (i.StartsWith(key,StringComparison.InvariantCultureIgnoreCase))
                        return i.Substring(key.Length);
                // No matching line gives "" rather than null.
                return "";
            }
        }
    }
}
