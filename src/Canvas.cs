namespace Scot {
  /// <summary>
  /// Represents a bitmap that can be painted on using a CanvasContext object.
  /// </summary>
  public class Canvas : Element {

    /// <summary>
    /// The use canvas context encapsulating the Canvas API.
    /// </summary>
    public CanvasContext Context {
      get {
        // Each call makes a new context wrapper that refers to the same browser context.
        return GetContext("2d");
      }
    }

    /// <summary>
    /// Returns a 2D context for the drawing canvas firld.
    /// </summary>
    /// <param name="id">Parameter is for "future expansion" as of 2013 the only value possible is 2d.</param>
    /// <returns></returns>
    public CanvasContext GetContext(string id) {
      // The id is put into the script unescaped, so it must not contain a quote.
      CanvasContext canvasContext = new CanvasContext(ScriptHandler.GetPropertyReference(string.Format("getContext('{0}')",id)));
      canvasContext.Document = Document;
      return canvasContext;
    }
  }
}
