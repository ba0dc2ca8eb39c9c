using System;

namespace Scot {
  /// <summary>
  /// Carries the connection that raised a websocket event.
  /// </summary>
  public class WebSocketEventArgs : EventArgs {

    public WebSocketClient WebSocketClient;

    /// <summary>
    /// Initializes a new instance of the WebSocketEventArgs class.
    /// </summary>
    /// <param name="client">The websocket client creating this class instance.</param>
    public WebSocketEventArgs(WebSocketClient client) {
      WebSocketClient = client;
    }
  } // class WebSocketEventArgs
}
