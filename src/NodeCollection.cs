using System;
using System.Collections.Generic;

namespace Scot {
    /// <summary>
    /// Provides access to child element of a node.
    /// </summary>
    public class NodeCollection {
        private Node Host;
        private List<Node> Nodes = new List<Node>();

        public NodeCollection(Node node) { Host = node; }

        /// <summary>
        /// Gets the number of child nodes.
        /// </summary>
        public int Count {
            get {
                int i;
                // Asks the browser each time; an answer that is not a number counts as zero.
                if (Int32.TryParse(Host.ScriptHandler.GetProperty("childNodes.length"), out i)) return i;
                return 0;
            }
        }
    } // class NodeCollection
}
