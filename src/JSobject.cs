/*
 * Wraps a script-side object whose named properties the indexer reads and writes through a
 * ScriptHandler that each constructor builds. Assigning Document registers the object with that
 * document.
 */
using System;
using System.Security.Permissions;
using System.Reflection;

namespace Scot
{
    public class JSobject
    {
        private Document fDocument;
        public ScriptHandler ScriptHandler;
       
        public JSobject()
        {
            ScriptHandler = new ScriptHandler(this);
        }

        public JSobject(string reference)
        {
            ScriptHandler = new ScriptHandler(this, reference);
        }

        public string this[string propertyName]
        {
            get { return ScriptHandler.GetProperty(propertyName); }
            set { ScriptHandler.SetProperty(propertyName, value); }
        }
        public Document Document
        {
            get { return fDocument; }
            set 
            { 
                // Reassigning an already set document first reports through the old document's
                // Exception call, then stores the new value anyway.
                if (fDocument != null)
                    fDocument.Exception("Can't change Window -property");
                fDocument = value;
                // Null skips registration.
                if (fDocument != null)
                    fDocument.OnNodeAdd(this);
            }
        }
    }
}
