/*
 * Listens for TCP connections, wraps each one in a WebSocketClient and raises Connected for it.
 * The constructor starts one asynchronous accept, and each callback starts the next, so accepting
 * runs as a chain. The client list is changed only under _locker, through Add, Remove and the
 * reads in Close. DoCreateDocument turns a name into a Document, first through the CreateDocument
 * event and then by searching the entry assembly.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace Scot
{
    public class WebSocketServer
    {
        private readonly object _locker = new object();
        private List<WebSocketClient> Clients = new List<WebSocketClient>();
        private TcpListener Server;

        private List<WebDirectory> fContent = new List<WebDirectory>();

        public
            WebSocketServer(int port)
        {
            // IPAddress.Any accepts connections on every local interface.
            Server = new TcpListener (IPAddress.Any, port);
            WebDirectories.Add (new ClassWebDirectory ("cs;vb;"));
            Server.Start ();
            Server.BeginAcceptTcpClient (DoAcceptTcpClientCallback, Server);
        }

        public
            List<WebDirectory> WebDirectories
        {
            get { return fContent; }
        }

        public event CreateDocumentEventHandler CreateDocument;

        public
            Document DoCreateDocument(string name)
        {
            // Handlers get the first chance; if they leave Document null, the reflection search
            // runs.
            if (CreateDocument != null)
            {
                CreateDocumentEventArgs args = new CreateDocumentEventArgs(name);
                CreateDocument(this, args);
                if (args.Document != null)
                    return args.Document;
            }

            // reflection
            Type[] types = Assembly.GetEntryAssembly().GetTypes();
            for (int i = 0; i < types.Length; i++)
            {
                Type t = types[i];
                // The type name is matched case-insensitively, so "home" finds a Document subclass
                // named Home.
                if (typeof(Document).IsAssignableFrom(t) && string.Compare(t.Name, name, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    ConstructorInfo cInfo = t.GetConstructor(new Type[0]);
                    // GetConstructor with an empty type array finds only a public parameterless
                    // constructor; types without one are skipped and the search goes on.
                    if (cInfo != null)
                        return (Document)cInfo.Invoke(new object[0]);
                }
            }
            return null;
        }

        public event WebSocketEventHandler Connected;

        private void
            DoAcceptTcpClientCallback(IAsyncResult ar)
        {
            TcpListener server = (TcpListener)ar.AsyncState;
            WebSocketClient wsc;
            try {
                wsc = new WebSocketClient(this, server.EndAcceptTcpClient(ar));
            }
            catch (ObjectDisposedException) { return; } // Close stopped the listener
            // The next accept is queued before Connected handlers run, so a slow handler does not
            // hold up new connections.
            Server.BeginAcceptTcpClient(DoAcceptTcpClientCallback, Server);
            if (Connected != null) Connected(this, new WebSocketEventArgs(wsc));
        }

        public
            void Close()
        {
            // The listener stops first, so no client comes in while the others are closed.
            Server.Stop();
            // Each pass takes the first client under the lock and closes it outside the lock;
            // closing removes the client from the list.
            while (Clients.Count > 0)
            {
                WebSocketClient client;
                lock (_locker)
                    client = Clients.Count > 0 ? Clients[0] : null;
                if (client != null)
                    client.Close();
            }
        }

        internal void
            Remove(WebSocketClient webSocketClient)
        {
            lock (_locker)
                Clients.Remove(webSocketClient);
        }

        internal void
            Add(WebSocketClient webSocketClient)
        {
            lock (_locker)
                Clients.Add(webSocketClient);
        }
    }
}
