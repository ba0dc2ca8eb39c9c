using System;
using System.Reflection;
using System.Dynamic;

// ReSharper disable once CheckNamespace
namespace Scot
{
    /// <summary>
    /// Each property reads or writes the same-named page property through the inherited
    /// ScriptHandler; nothing is cached except the child collection.
    /// </summary>
    public class Node : JSobject
    {
        
        /// <summary>
        /// Built lazily by ChildNodes and reused afterwards, so repeated reads share one wrapper
        /// over the page's childNodes.
        /// </summary>
        private Collection<Node> fNodeCollection = null;
        
        /// <summary>
        /// Node c-tor just creates the "Node" object.
        /// </summary>
        public Node() : base()
        {   
        }
        /// <summary>
        /// Node c-tor that gets a script reference and creates the "Node" object.
        /// </summary>
        public Node(string reference) : base (reference)
        {   
        }

        /// <summary>
        /// Node-childNodes property.(Read Only)
        /// </summary>
        /// <returns>Collection of child nodes</returns>
        public Collection<Node> ChildNodes
        {
            get
            {
                // The collection is bound to the "childNodes" name, not to a snapshot, so later
                // page changes are not captured here.
                if (fNodeCollection == null)
                    fNodeCollection = new Collection<Node>(this, "childNodes");
                return fNodeCollection;
            }
        }

        /// <summary>
        /// generic function that changes the type of the object
        /// </summary>
        public T ChangeType<T>()
        {
            // Only a type with a public parameterless constructor can be produced; otherwise the
            // default value (null for classes) is returned.
            ConstructorInfo constructor = typeof(T).GetConstructor(System.Type.EmptyTypes);
            if (constructor == null)
                return default(T);
            // The cast below assumes T derives from Node; any other type with such a constructor
            // throws InvalidCastException.
            object concreteType = constructor.Invoke(null);
            ((Node)concreteType).Document = this.Document;
            ((Node)concreteType).ScriptHandler = this.ScriptHandler;
            // The new object shares this ScriptHandler, so both wrappers read and write the same
            // page object; the handler it built itself is discarded.
            return (T)concreteType;
        }

        // ***************
        // ** FIRSTCHILD **
        // *************** 
        /// <summary>
        /// Node-firstChild property.(Read Only)
        /// </summary>
        /// <returns>first child node</returns>
        public Node FirstChild
        {
            get 
            {
                // A new wrapper is made on every read, so two reads give two distinct objects over
                // the same page node.
                Node first = new Node(
                    ScriptHandler.GetPropertyReference(NodeProperties.firstChild.ToString())) ;
                // Document must be set after construction; it stays null if this one's is.
                first.Document = Document;
                return first;
            }
        }

        // *************** 
        // ** LASTCHILD **
        // *************** 
        /// <summary>
        /// Node-lastChild property.(Read Only)
        /// </summary>
        /// <returns>last child node</returns>
        public Node LastChild
        {
            get 
            {
                Node last = new Node(
                    ScriptHandler.GetPropertyReference(NodeProperties.lastChild.ToString())); 
                last.Document = Document;
                return last;
            }
        }

        // *************** 
        // ** LOCALNAME **
        // *************** 
        /// <summary>
        /// Node-localName property.(Read Only)
        /// </summary>
        /// <returns>localName</returns>
        public string LocalName
        {
            // Values are read as strings through the generic getter; a null page value depends on
            // that getter's conversion.
            get { return ScriptHandler.GetProperty<string>(NodeProperties.localName.ToString()); }
        }

        // ****************** 
        // ** NAMESPACEURI **
        // ******************
        /// <summary>
        /// Node-namespaceURI property.(Read Only)
        /// </summary>
        /// <returns>namespaceURI</returns>
        public string NamespaceURI
        {
            get { return ScriptHandler.GetProperty<string>(NodeProperties.namespaceURI.ToString()); }
        }

        // ***************** 
        // ** NEXTSIBLING **
        // *****************
        /// <summary>
        /// Node-nextSibling property.(Read Only)
        /// </summary>
        /// <returns>next sibling node</returns>
        public Node NextSibling
        {
            get
            {
                Node next = new Node(
                    ScriptHandler.GetPropertyReference(NodeProperties.nextSibling.ToString())) ;
                next.Document = Document;
                return next;
            }
        }

        // **************** 
        // ** NODENAME **
        // **************** 
        /// <summary>
        /// Node-nodeName property.(Read Only)
        /// </summary>
        /// <returns>nodeName</returns>
        public string NodeName
        {
            get { return ScriptHandler.GetProperty<string>(NodeProperties.nodeName.ToString()); }
        }

        // **************** 
        // ** NODETYPE **
        // **************** 
        /// <summary>
        /// Node-noteType property.(Read Only)
        /// </summary>
        /// <returns>type of node</returns>
        public int NodeType
        {
            // Read as int; the value is whatever the page's nodeType returns, with no mapping to
            // names here.
            get { return ScriptHandler.GetProperty<int>(NodeProperties.nodeType.ToString()); }
        }

        // ***************** 
        // ** NODEVALUE **
        // ***************** 
        /// <summary>
        /// Node-nodeValue property.
        /// </summary>
        /// <returns>node value</returns>
        public string NodeValue
        {
            get {return ScriptHandler.GetProperty<string>(NodeProperties.nodeValue.ToString());}
            // Writes the string straight to the page; what a write does depends on the node's kind
            // in the page.
            set {ScriptHandler.SetProperty(NodeProperties.nodeValue.ToString(), value);}
        }

        // ***************** 
        // ** PARENTNODE **
        // ***************** 
        /// <summary>
        /// Node-parentNode property.
        /// </summary>
        /// <returns>node parent</returns>
        public Node ParentNode
        {
            get 
            {
                // A parentless node still yields a wrapper here, built from whatever reference the
                // bridge returns.
                Node parent = new Node(
                    ScriptHandler.GetPropertyReference(NodeProperties.parentNode.ToString()));
                parent.Document = Document;
                return parent;
            }
        }

        // ************** 
        // ** PREFIX **
        // ************** 
        /// <summary>
        /// Node-prefix property. 
        /// </summary>
        /// <returns>prefix</returns>
        public string Prefix
        {
            get { return ScriptHandler.GetProperty<string>(NodeProperties.prefix.ToString()); }
            set { ScriptHandler.SetProperty(NodeProperties.prefix.ToString(), value); }
        }

        // ********************** 
        // ** PREVIOUSNODE **
        // **********************
        /// <summary>
        /// Node-previousSibling property.(Read Only)
        /// </summary>
        /// <returns>previous node</returns>
        public Node PreviousSibling
        {
            get
            {
                Node previous = new Node(
                    ScriptHandler.GetPropertyReference(NodeProperties.previousSibling.ToString()));
                previous.Document = Document;
                return previous;
            }
        }


        // ********************** 
        // ** TEXTCONTENT **
        // **********************
        /// <summary>
        /// Node-textContent property.
        /// </summary>
        /// <returns>given textContent</returns>
        public string Text
        {
            get { return ScriptHandler.GetProperty<string>(NodeProperties.textContent.ToString()); }
            // Setting textContent replaces the node's children in the page, so cached ChildNodes
            // contents change with it.
            set { ScriptHandler.SetProperty(NodeProperties.textContent.ToString(), value); }
        }

        // ********************** 
        // ** APPENDCHILD **
        // **********************
        /// <summary>
        /// Node-appendChild prototype - gets node to append to document, puts the new node at the end of the list 
        /// of children of the current node.
        /// </summary>
        /// <param name="node">new node</param>
        public void AppendChild(Node node)
        {
            // The node is passed to the bridge as an argument; the local Node object is not moved
            // or reattached.
            ScriptHandler.ExecuteMethod("appendChild", node);
        }

        // ********************** 
        // ** REMOVECHILD **
        // **********************
        /// <summary>
        /// Node-removeChild prototype - removes the specified child node
        /// </summary>
        /// <param name="node">node to remove</param>
        public void RemoveChild(Node node)
        {
            ScriptHandler.ExecuteMethod("removeChild", node);
        }

        // ********************** 
        // ** INSERTBEFORE **
        // **********************
        /// <summary>
        /// Node-insertBefore prototype - gets node to insert and node to insert before, appends 
        /// new node to the list of children, immediately before the reference node.
        /// </summary>
        /// <param name="node">node to insert</param>
        /// <param name="exist">node to insert before</param>
        public void InsertBefore(Node node, Node exist)
        {
            // Argument order follows the page method: the node to insert first, then the reference
            // node.
            ScriptHandler.ExecuteMethod("insertBefore",   node, exist);
        }

        // ********************** 
        // ** REPLACECHILD **
        // **********************
        /// <summary>
        /// Node-replaceChild prototype - gets two nodes, replaces 
        /// the existing child node with the new one in the specific location.
        /// </summary>
        /// <param name="newnode">node to replace</param>
        /// <param name="exist">node to remove</param>
        public void ReplaceChild(Node newnode, Node exist)
        {
            // The new node comes first and the replaced child second, matching replaceChild.
            ScriptHandler.ExecuteMethod("replaceChild", newnode, exist);
        }
    }
}
