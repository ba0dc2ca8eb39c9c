/*
 * Collects text in a static log string, but only while isLogOn is true.
 */
using System.Diagnostics;

namespace Scot
{
    public class Debug
    {
        public static string Log;
        public static bool isLogOn;
        static public void Emit(string s)
        {
            if(isLogOn) Log += s;
        }
    }
}
