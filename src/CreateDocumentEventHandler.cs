using System;

namespace Scot
{
    /// <summary>
    /// Provides a method for handling the 'create document' event.
    /// </summary>
    public delegate void CreateDocumentEventHandler(Object sender, CreateDocumentEventArgs e);
}
