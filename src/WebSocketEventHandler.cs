/*
 * Signature of handlers that receive a WebSocket event and its WebSocketEventArgs.
 */
using System;

namespace Scot
{
    public delegate void WebSocketEventHandler(Object sender, WebSocketEventArgs e);
}
