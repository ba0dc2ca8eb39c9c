/*
 * Reads and writes the attributes of one element by sending DOM calls through that element's
 * ScriptHandler. Getters call getAttribute or getAttributeNS. Setters call setAttribute or
 * setAttributeNS, or the matching remove call when the value is null or empty. Exists converts the
 * hasAttribute result to bool with ScriptHandler.FromHtmlValue.
 */
using System;

namespace Scot
{
    public class AttributeCollection
    {
        private Element Control;

        public AttributeCollection(Element control)
        {
            Control = control;
        }

        public string this[System.Attribute attribute]
        {
            // The attribute's ToString() text is used as the name, so both accessors go through
            // the string indexer below.
            get { return this[attribute.ToString()]; }
            set { this[attribute.ToString()] = value; }
        }

        public string this[string attribute]
        {
            get { return Control.ScriptHandler.ExecuteFunction("getAttribute",attribute); }
            set
            {
                // A null or empty value removes the attribute, so this indexer cannot store an
                // empty attribute value.
                if (String.IsNullOrEmpty(value))
                    Control.ScriptHandler.ExecuteMethod("removeAttribute", attribute);
                else
                    Control.ScriptHandler.ExecuteMethod("setAttribute", attribute, value);
            }
        }

        public string this[string nameSpace , string attribute]
        {
            get { return Control.ScriptHandler.ExecuteFunction("getAttributeNS", nameSpace, attribute); }
            set
            {
                // Same rule as the plain indexer: null or empty removes the namespaced attribute
                // instead of setting it.
                if (String.IsNullOrEmpty(value))
                    Control.ScriptHandler.ExecuteMethod("removeAttributeNS", nameSpace, attribute);
                else
                    Control.ScriptHandler.ExecuteMethod("setAttributeNS", nameSpace, attribute, value);
            }
        }

        public
            bool Exists(string attribute)
        {
            return ScriptHandler.FromHtmlValue<bool>(Control.ScriptHandler.ExecuteFunction("hasAttribute", attribute));
        }

        public
            bool Exists(string nameSpace, string attribute)
        {
            return ScriptHandler.FromHtmlValue<bool>(Control.ScriptHandler.ExecuteFunction("hasAttributeNS", nameSpace, attribute));
        }
    }
}
