namespace Scot {
    /// <summary>
    /// Browser navigation information
    /// </summary>
    public class Location : JSobject {

        /// <summary>
        /// Each property below reads the live value from the browser each time it is called.
        /// </summary>
        public Location() { }

        public Location(string reference) : base (reference) { }
  
        /// <summary>
        /// The anchor available in the url.
        /// </summary>
        public string Hash {
            get {
               // Includes the leading "#", or is empty when the url has no anchor.
               return this ["hash"];
            }
        }
  
        /// <summary>
        /// The domain name and port number if present.
        /// </summary>
        public string Host {
            get {
                return this["host"];
            }
        }
  
        /// <summary>
        /// Just the domain name.
        /// </summary>
        public string Hostname {
            get {
               return this ["hostname"];
            }
        }
  
        /// <summary>
        /// The complete url.
        /// </summary>
        public string Href {
           get {
               return this ["href"];
           }
        }

        /// <summary>
        /// The path to the document on the server.
        /// </summary>
        public string Pathname {
            // Starts with "/" and has no query or anchor.
            get {
                return this ["pathname"];
            }
        }
  
        /// <summary>
        /// The port number if there is one.
        /// </summary>
        public string Port {
            get {
                return this["port"];
            }
        }
  
        /// <summary>
        /// The used communication protocol.
        /// </summary>
        public string protocol {
            get {
                return this["protocol"];
            }
        }
  
        /// <summary>
        /// The search part of the url.
        /// </summary>
        public string Search {
            // Includes the leading "?", or is empty when the url has no query.
            get {
                return this["search"];
            }
        }

        /// <summary>
        /// Loads a different document as if you followed a link to it.
        /// </summary>
        /// <param name="url">The complete address to the document.</param>
        public void Assign(string url) {
            // Runs in the browser; after the page navigates away the socket of this document is
            // closed.
            ScriptHandler.ExecuteMethod("assign", url);
        }
  
        /// <summary>
        /// Reloads the current document from its source using browser caching.
        /// </summary>
        public  void Reload() {
            ScriptHandler.ExecuteMethod("reload");
        }

        ///<summary>
        /// Loads another document like assign but without adding an entry to the history object.
        ///</summary>
        /// <param name="url">The complete url of the document.</param>
        public void Replace(string url) {
            // Unlike Assign, the current page cannot be returned to with the back button.
            ScriptHandler.ExecuteMethod("replace", url);
        }
    }
} // namespace Scot
