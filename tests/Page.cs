using System;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Scot;
using Xunit;

namespace Scot.Tests
{
    /// <summary>
    /// A Document whose OnConnect the test sets; it records the disconnect.
    /// </summary>
    public class TestDocument : Document
    {
        public Action<TestDocument> Connect;
        public volatile bool Disconnected;
        protected override void OnConnect() { if (Connect != null) Connect(this); }
        protected override void OnDisconnect() { Disconnected = true; }
    }

    /// <summary>
    /// Plays the browser's side of one page over 127.0.0.1: receives the script frames and answers
    /// the "A:xxxx:" queries in them.
    /// </summary>
    public sealed class Page : IDisposable
    {
        public readonly int Port = FreePort();
        public readonly WebSocketServer Server;
        public readonly ClientWebSocket Socket = new ClientWebSocket();

        public Page(Document document)
        {
            Server = new WebSocketServer(Port);
            Server.CreateDocument += (sender, e) => e.Document = document;
            Socket.ConnectAsync(new Uri("ws://127.0.0.1:" + Port + "/page"), CancellationToken.None).Wait(5000);
            Assert.Equal(WebSocketState.Open, Socket.State);
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Send(string text)
        {
            Socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
        }

        private readonly System.Collections.Generic.List<string> Globals = new System.Collections.Generic.List<string>();
        private string Tag;

        /// <summary>
        /// The next script frame the page gets, with the page globals named $1, $2... in the order
        /// they first appear and the query tag left as "A:". The "delete" of a global, which the
        /// finalizer of its wrapper sends whenever the collector runs, is passed over.
        /// </summary>
        public string Receive()
        {
            byte[] buffer = new byte[65536];
            string script;
            do
            {
                var task = Socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                Assert.True(task.Wait(5000), "no frame from the server");
                script = Encoding.UTF8.GetString(buffer, 0, task.Result.Count);
            }
            while (script.StartsWith("delete window.dNmCvR"));
            Match tag = Regex.Match(script, "\"(A:[0-9a-f]{4}:)\"");
            Tag = tag.Success ? tag.Groups[1].Value : null;
            script = Regex.Replace(script, "A:[0-9a-f]{4}:", "A:");
            return Regex.Replace(script, "window\\.dNmCvR\\d+", global =>
            {
                if (!Globals.Contains(global.Value)) Globals.Add(global.Value);
                return "$" + (Globals.IndexOf(global.Value) + 1);
            });
        }

        /// <summary>Receives a query, answers it with value as the page would, and returns its script.</summary>
        public string Answer(string value)
        {
            string script = Receive();
            Assert.True(Tag != null, "not a query: " + script);
            Send(Tag + value);
            return script;
        }

        /// <summary>Waits for a condition that the document's thread makes true.</summary>
        public static void Wait(Func<bool> condition)
        {
            for (int i = 0; i < 500 && !condition(); i++)
                Thread.Sleep(10);
            Assert.True(condition());
        }

        public void Dispose()
        {
            Socket.Dispose();
            Server.Close();
        }
    }
}
