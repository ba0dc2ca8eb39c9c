using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Scot {
    /// <summary>
    /// Provides support for processing light weight web browser http protocol.
    /// </summary>
    public class WebSocketHttpHandler : WebSocketDataHandler {
        /// <summary>
        /// Placeholders are the status text, the body length in bytes and the content type.
        /// </summary>
        private static string HttpHeader =
  "HTTP/1.1 {0}\r\n" +
  "Server: Scot (Script Online Translate, )\r\n" +
  "Last-Modified: Wed, 08 Jan 2013 23:11:55 GMT\r\n" +
  "Accept-Ranges:  none\r\n" +
  "Content-Length: {1}\r\n" +
  "Connection: keep-alive\r\n" +
  "Content-Type: {2}\r\n" +
  "\r\n";
        private static string SwitchingHeader =
  "HTTP/1.1 101 Switching Protocols\r\n" +
  "Upgrade: WebSocket\r\n" +
  "Connection: Upgrade\r\n" +
  "Sec-WebSocket-Accept: {0}\r\n" +
  "\r\n";

        private static string NotFoundHtml = "<html><head></head><body><h1>Requested application not found!</h1></body></html>";

        /// <summary>
        /// The fixed GUID from RFC 6455 that is joined to the client key before hashing.
        /// </summary>
        private static string Magic = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
        /// <summary>
        /// One instance a connection; SHA1 objects are not safe for use from several threads at once.
        /// </summary>
        private SHA1 SHA1 = SHA1.Create();

        private WebSocketClient Connection;
        private HttpRequest Request = new HttpRequest();


        /// <summary>
        /// Sets up the object with the connection object.
        /// </summary>
        /// <param name="connection">The connection serviced by this object.</param>
        public WebSocketHttpHandler(WebSocketClient connection) {
            Connection = connection;
        }

        /// <summary>
        /// Processes a web browser light weight protocol communication packet.
        /// </summary>
        /// <param name="buffer">Buffer containing the packet.</param>
        /// <param name="size">Number of bytes in the buffer used for the packet.</param>
        public override void Process(byte[] buffer, int size) {
            string s;
            base.Process(buffer, size);
            // Each complete header line is handled on its own; an empty line ends the header.
            while (ReadLn(out s)) // More http lines to read
                ProcessCmd(s);
        }

        public override void Send(object sender, string data) {
            Connection.Send(Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// Identifies the requested resource and returns its content or an error.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private WebResponce GetHttpContent(HttpRequest request) {
            WebResponce responce = new WebResponce();
            responce.ResponceStatus = HttpStatus.OK;
            foreach (WebDirectory webDirectory in Connection.Server.WebDirectories)
                if (webDirectory.Contains(request))
                    if (webDirectory.Read(Request, responce))
                        return responce;
            responce.ResponceStatus = HttpStatus.Not_Found;
            responce.Data = Encoding.UTF8.GetBytes(NotFoundHtml);
            responce.ContentType = "text/html";
            return responce;
        }

        /// <summary>
        /// Prepares a responce to the browser request.
        /// </summary>
        /// <param name="request">Null if upgrade to WebSocket else the http request.</param>
        private void Responce(HttpRequest request) {
            if (request == null) {
                // Accept value is base64 of SHA-1 of the client key joined with the magic GUID, as
                // RFC 6455 requires.
                Send(this, string.Format(SwitchingHeader, Convert.ToBase64String(SHA1.ComputeHash(Encoding.UTF8.GetBytes(Request.SecWebSocketKey + Magic)))));
            }
            else {
                WebResponce responce = GetHttpContent(request);
                Send(this, string.Format(HttpHeader, ResponceString(responce.ResponceStatus), responce.Data.Length, responce.ContentType));
                Connection.Send(responce.Data);
            }
        }

        private string ResponceString(HttpStatus httpStatus) {
            // Not_Found with value 404 becomes "404 Not Found".
            return string.Format("{0} {1}", (int)httpStatus, httpStatus.ToString().Replace('_',' '));
        }

        private List<byte[]> ProcessCmd(string line) {
            Debug.Emit(line + "\r\n");
            if (string.IsNullOrEmpty(line)) { // Client http header finnished
                if (Request.Upgrade) {
                    // The resource name selects which document class to create for this page.
                    Document doc = Connection.Server.DoCreateDocument(Request.Name);
                    if (doc != null) {
                        NextHandler = new WebSocketMainHandler(Connection, doc);
                        (NextHandler as WebSocketMainHandler).Mask = false; // RFC 6455: a server never masks its frames
                        // The switching header is sent after the next handler is set, so later frames
                        // go to the websocket handler.
                        Responce(null);
                    }
                    else Responce(Request);
                }
                else Responce(Request);
            }
            else {
                // Split on single spaces, so a value is only the first word after the header name.
                string[] s = line.Split(' ');
                if (string.Compare("GET", s[0], true) == 0) {
                    Request = new HttpRequest();
                    Request.Method = "GET";
                    Request.Uri = s[1];
                }
                if (string.Compare("Host:", s[0], true) == 0) {
                    Request.Host = s[1];
                }
                if (string.Compare("Upgrade:", s[0], true) == 0) {
                    Request.Upgrade = true;
                }
                if (string.Compare("Accept:", s[0], true) == 0) {
                    Request.Accept = s[1];
                }
                if (string.Compare("User-Agent:", s[0], true) == 0) {
                    // The whole rest of the line is kept because user agents contain spaces.
                    Request.UserAgent = line.Substring(s[0].Length + 1);
                }
                if (string.Compare("Sec-WebSocket-Key:", s[0], true) == 0) {
                    Request.SecWebSocketKey = s[1];
                }
                // Ignored input string Connection: Upgrade
            }
            return null;
        }

    }
}
