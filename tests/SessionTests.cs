/*
 * Drives a WebSocketServer both at the protocol level and through the Page helper. The first test
 * writes a raw upgrade request by hand and checks the 101 reply and its accept key. It then
 * expects a script passed to the document's Eval to arrive as one unmasked text frame. The second
 * test connects through Page and answers the title request the server sends after the connect
 * event. It then checks that closing the socket marks the document disconnected and that closing
 * the server stops it accepting connections.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Scot;
using Xunit;

namespace Scot.Tests
{
    public class SessionTests
    {
        [Fact]
        public void AcceptsTheHandshakeAndSendsUnmaskedFrames()
        {
            TestDocument document = new TestDocument();
            int port = Page.FreePort();
            WebSocketServer server = new WebSocketServer(port);
            // The handler gives the server this document, so that the Eval call on it below can be
            // checked on this socket.
            server.CreateDocument += (sender, e) => e.Document = document;
            using (TcpClient client = new TcpClient("127.0.0.1", port))
            {
                NetworkStream stream = client.GetStream();
                string key = "dGhlIHNhbXBsZSBub25jZQ==";
                // The line end of Host is split between two reads.
                byte[] request = Encoding.ASCII.GetBytes("GET /page HTTP/1.1\r\nHost: 127.0.0.1\r");
                stream.Write(request, 0, request.Length);
                // The pause gives the server time to read the first part on its own before the
                // rest arrives.
                System.Threading.Thread.Sleep(200);
                request = Encoding.ASCII.GetBytes("\nUpgrade: websocket\r\nConnection: Upgrade\r\n" +
                    "User-Agent: Mozilla/5.0 Chrome/156.0\r\nSec-WebSocket-Key: " + key + "\r\nSec-WebSocket-Version: 13\r\n\r\n");
                stream.Write(request, 0, request.Length);
                StringBuilder header = new StringBuilder();
                // Reading byte by byte means nothing past the blank line that ends the header is
                // consumed.
                while (!header.ToString().EndsWith("\r\n\r\n"))
                    header.Append((char)stream.ReadByte());
                Assert.StartsWith("HTTP/1.1 101 ", header.ToString());
                // The expected accept value is the base64 SHA-1 of the key joined with the fixed
                // GUID of the WebSocket handshake.
                string accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                Assert.Contains("Sec-WebSocket-Accept: " + accept + "\r\n", header.ToString());

                document.Eval("go()");
                // Six bytes are two header bytes plus the four bytes of go(); Read may return
                // fewer bytes than asked, hence the loop.
                byte[] frame = new byte[6];
                for (int read = 0; read < frame.Length; )
                    read += stream.Read(frame, read, frame.Length - read);
                // 0x81 is FIN with the text opcode; 4 is the payload length with the mask bit
                // clear, so the frame is unmasked.
                Assert.Equal(new byte[] { 0x81, 4 }, new[] { frame[0], frame[1] });
                Assert.Equal("go()", Encoding.UTF8.GetString(frame, 2, 4));
            }
        }

        [Fact]
        public void ConnectsReadsAPropertyAndDisconnects()
        {
            TestDocument document = new TestDocument();
            string title = null;
            document.Connect = d => title = d.Title;
            using (Page page = new Page(document))
            {
                page.Send("E:Window.OnConnect");
                // The connect event makes the server ask for document.title, and the reply it
                // expects back is prefixed A:.
                Assert.Equal("AppSocket.send(\"A:\"+document.title.toString());", page.Answer("Greetings"));
                Page.Wait(() => title == "Greetings");
                Assert.False(document.Disconnected);
                // Closing the client side should make the server raise the disconnect on the
                // document.
                page.Socket.CloseOutputAsync(System.Net.WebSockets.WebSocketCloseStatus.NormalClosure, "", System.Threading.CancellationToken.None).Wait(5000);
                Page.Wait(() => document.Disconnected);
                page.Server.Close();
                // After Close nothing listens on the port any more, so a new connection is
                // refused.
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", page.Port));
            }
        }
    }
}
