using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace Scot {
    /// <summary>
    /// Communications with the client browser via the web socket.
    /// </summary>
    public class WebSocketClient {

        private WebSocketDataHandler DataHandler;
        private WebSocketServer fWebSocketServer;
        /// <summary>
        /// Guards SendBuffer and Sending, which are touched from the caller thread and from write
        /// callbacks.
        /// </summary>
        private readonly object _locker = new object();
        private NetworkStream Stream;
        private TcpClient TcpClient;
        List<byte[]> SendBuffer = new List<byte[]>();
        private byte[] Buffer;
        private bool Sending;

        /// <summary>
        /// A connection is craeted when a web browser connects to the application server.
        /// </summary>
        /// <param name="webSocketServer">Host server managing the connection.</param>
        /// <param name="tcpClient">The incomming TcpClient.</param>
        public WebSocketClient(WebSocketServer webSocketServer, TcpClient tcpClient) {
            fWebSocketServer = webSocketServer;
            TcpClient = tcpClient;
            Stream = tcpClient.GetStream();
            // Messages longer than 1024 bytes arrive in several reads; the handlers must join
            // them.
            Buffer = new byte[1024];
            DataHandler = new WebSocketHttpHandler(this); // Start with the interface being of the http type
            // The connection is registered with the server before reading starts, so a read that
            // closes it at once also removes it.
            Server.Add(this);
            Stream.BeginRead(Buffer, 0, Buffer.Length, OnReadTcpSocketCallBack, this);
            Debug.Emit("Connect");
        }

        /// <summary>
        /// The SCOT WebSocketServer serving the cinnection.
        /// </summary>
        public WebSocketServer Server {
            get { return fWebSocketServer; }
        }

        /// <summary>
        /// Only the first read is asynchronous; afterwards this callback thread keeps reading with
        /// blocking calls until the socket closes.
        /// </summary>
        private void OnReadTcpSocketCallBack(IAsyncResult ar) {
            try {
                int ret;
                if (Stream.CanRead) {
                    ret = Stream.EndRead(ar);
                    while (TcpClient.Connected) {
                        Debug.Emit(String.Format("R{0}:", ret));
                        if (ret > 0)
                            DataHandler.Process(Buffer, ret);
                        else {
                            Close();
                            return;
                        }
                        // The handler may swap itself after processing, as the http handler does
                        // after a websocket upgrade.
                        DataHandler = DataHandler.NextHandler;
                        ret = Stream.Read(Buffer, 0, Buffer.Length);
                    }
                }
            }
            catch (Exception) {
            }
            Close();
        }

        /// <summary>
        /// Clears the busy flag and then sends the next queued buffer, if any.
        /// </summary>
        private void OnWriteTcpSocketCallBack(IAsyncResult ar) {
            lock (_locker) {
                Sending = false;
            }
            Send(null);
        }

        /// <summary>
        /// Sends a bitmap to the web browser and starts servicing the send queue.
        /// </summary>
        /// <param name="data">The bitmap to send to the web browser, null to start servicing the send queue.</param>
        public void Send(byte[] data) {
            byte[] buf;
            try {
                lock (_locker) {
                    if (data != null)
                        SendBuffer.Add(data);
                    // Only one write is in flight at a time, which keeps buffers in the order they
                    // were queued.
                    if (!Sending) {
                        if (SendBuffer.Count > 0 && Stream.CanWrite) {
                            Debug.Emit(String.Format("S{0},{1}:", SendBuffer[0].Length, SendBuffer.Count));
                            buf = SendBuffer[0];
                            SendBuffer.RemoveAt(0);
                            Sending = true;
                            // A dropped connection discards the whole queue, but Sending stays
                            // true.
                            if (TcpClient.Connected)
                              Stream.BeginWrite(buf, 0, buf.Length, OnWriteTcpSocketCallBack, this);
                            else SendBuffer.Clear();
                        }
                        else
                            Sending = false;
                    }
                }
            }
            catch (Exception) {
                Close();
            }
        }

        /// <summary>
        /// Close in the sense of Dispose.
        /// </summary>
        public void Close() {
            lock (_locker) {
                SendBuffer.Clear();
                DataHandler.Close();
                TcpClient.Close();
                Server.Remove(this);
            }
        }
    }
}
