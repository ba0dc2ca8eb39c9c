using System;
using System.Net.Sockets;
using System.IO;

namespace Scot {
    /// <summary>
    /// Represents the http request header send by a web browser when initial
    /// navigating to a web site.
    /// </summary>
    public class HttpRequest {
        private string fUri;
        public bool Upgrade;
        public string Accept;
        private string fMethod;



        /// <summary>
        /// The WebBrowser we're communicating with.
        /// </summary>
        public Browser Browser {
            get {
                // The order of the checks matters: a Chrome user agent that also mentions another
                // name is sorted by whichever test comes first.
                if (UserAgent.IndexOf("Firefox", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    return Browser.Firefox;
                if (UserAgent.IndexOf("MSIE", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    return Browser.IExplore;
                if (UserAgent.IndexOf("Chrome", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    return Browser.Chrome;
                return Browser.Unknown;
            }
        }
        /// <summary>
        /// The complete uniform resource identifier for the request.
        /// </summary>
        public string Uri {
            get {
                return fUri;
            }
            // A new request line starts a new request, so the flags from any earlier request on
            // this object are reset.
            set {
                fUri = value;
                Upgrade = false;
                Accept = String.Empty;
            }
        }
        /// <summary>
        /// The short file file name without extention.
        /// </summary>
        public string Name {
            get {
                string tUri = fUri;
                // The query string is cut off before the name is looked for, so
                // "/app/main.htm?x=1" gives "main".
                int i = tUri.IndexOf('?');
                if (i >= 0)
                    tUri = fUri.Substring(0, i);
                int doti, slashi;
                slashi = tUri.LastIndexOf('/');
                doti = tUri.LastIndexOf('.');
                // A dot inside a folder name, as in "/a.b/c", is not an extension, so the name
                // runs to the end.
                if (doti < 0 || doti < slashi)
                    doti = tUri.Length;
                // An empty name, as for "/" or "/app/", falls back to "index".
                if (doti > slashi + 1) {
                    // The substring is taken from fUri rather than tUri; the indexes agree because
                    // the query is always after them.
                    return fUri.Substring(slashi + 1, doti - slashi - 1);
                }
                else
                    return "index";
            }
        }
        /// <summary>
        /// The folder path of the file without the trailing sigh
        /// </summary>
        public string Path {
            get {
                string tUri = fUri;
                int i = tUri.IndexOf('?');
                if (i >= 0)
                    tUri = fUri.Substring(0, i);
                // "/app/main.htm" gives "/app" and "/main.htm" gives an empty string.
                int slashi = tUri.LastIndexOf('/');
                if (slashi >= 0)
                    return tUri.Substring(0, slashi);
                else return "";
            }
        }
        /// <summary>
        /// The file extention of the request.
        /// </summary>
        public string Extension {
            get {
                string tUri = fUri;
                int i = tUri.IndexOf('?');
                if (i >= 0) {
                    tUri = fUri.Substring(0, i);
                }
                int doti, slashi;
                slashi = tUri.LastIndexOf('/');
                doti = tUri.LastIndexOf('.');
                // A request without an extension is served as "htm".
                if (doti < 0 || doti < slashi)
                    return "htm";
                return tUri.Substring(doti + 1);
            }
        }
        /// <summary>
        /// The method from the first line of the request header.
        /// </summary>
        public string Method {
            get { return fMethod; }
            set { fMethod = value; }
        }
        /// <summary>
        /// Key used by RFC6455 when upgrading from http to websockets.
        /// </summary>
        public string SecWebSocketKey = String.Empty;
        /// <summary>
        /// Name and port for the target of the http request.
        /// </summary>
        public string Host = String.Empty;

        /// <summary>
        /// The client browser identification string.
        /// </summary>
        public string UserAgent = String.Empty;
    } // class HttpRequest

}
