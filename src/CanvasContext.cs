using System.Drawing;

namespace Scot {
  /// <summary>
  /// Defines the set of methods and fields provided by by a canvas context object.
  /// Use the interface to draw in Canvas objects since it provides atomic updates.
  /// </summary>
  public class CanvasContext : JSobject {
    CanvasFont fFont;
    FillStyle fFillStyle =  null;
    FillStyle fStrokeStyle = null;
    /// <summary>
    /// Indexed by the Direction value, so the enum order must match this table.
    /// </summary>
    public static string[] Repeats = {"no-repeat", "repeat-x","repeat-y", "repeat"};

    public CanvasContext(string reference) : base (reference) { }

    /// <summary>
    /// Defines the color for filling Canvas context objects.
    /// </summary>
    public FillStyle FillStyle {
      get {
        // The wrapper is made once and then reused; it refers to the live browser style.
        if (fFillStyle == null) {
          fFillStyle = new FillStyle(ScriptHandler.GetPropertyReference("fillStyle"));
          fFillStyle.Document = Document;
        }
        return fFillStyle;
      }
      set {
        // The cached wrapper is replaced so the getter returns what was last set.
        fFillStyle = value;
        ScriptHandler.SetProperty("fillStyle",value);
      }
    }
    /// <summary>
    /// Defines the color for drawing Canvas context objects.
    /// </summary>
    public FillStyle StrokeStyle {
      get {
        if (fStrokeStyle == null) {
          fStrokeStyle = new FillStyle(ScriptHandler.GetPropertyReference("strokeStyle"));
          fStrokeStyle.Document = Document;
        }
        return fStrokeStyle;
      }
      set {
        fStrokeStyle = value;
        ScriptHandler.SetProperty("strokeStyle", value);
      }
    }

    public Color ShadowColor {
      get {
        return ScriptHandler.GetProperty<Color>("shadowColor");
      }
      set {
        ScriptHandler.SetProperty("shadowColor", value);
      }
    }

    public int ShadowBlur {
      get {
        return ScriptHandler.GetProperty<int>("shadowBlur");
      }
      set {
        ScriptHandler.SetProperty("shadowBlur", value);
      }
    }

    public int ShadowOffsetX {
      get {
        return ScriptHandler.GetProperty<int>("shadowOffsetX");
      }
      set {
        ScriptHandler.SetProperty("shadowOffsetX", value);
      }
    }

    public int ShadowOffsetY {
      get {
        return ScriptHandler.GetProperty<int>("shadowOffsetY");
      }
      set {
        ScriptHandler.SetProperty("shadowOffsetY", value);
      }
    }

    /// <summary>
    /// Creates a gradient along the line connecting two given coordinates.
    /// </summary>
    /// <param name="x0">The x axis coordinate of the start point.</param>
    /// <param name="y0">The y axis coordinate of the start point.</param>
    /// <param name="x1">The x axis coordinate of the end point.</param>
    /// <param name="y1">The y axis coordinate of the end point.</param>
    /// <returns>A linear Gradient object.</returns>
    public Gradient CreateLinearGradient(int x0, int y0, int x1, int y1) {
      Gradient gradient = new Gradient();
      gradient.Document = Document;
      // The gradient is made in the browser by calling createLinearGradient on this context.
      gradient.ScriptHandler.Create(this, "createLinearGradient", x0, y0, x1, y1);
      return gradient;
    }

    /// <summary>
    /// Creates a repeating pattern using the specified image (HTMLImageElement) and repetition direction.
    /// </summary>
    /// <param name="image">Image to fill pattern with.</param>
    /// <param name="repeat">Direction to repeat pattern.</param>
    /// <returns>The pattern created.</returns>
    public Pattern CreatePattern(Img image, Direction repeat) {
      // A Direction value past the end of Repeats throws IndexOutOfRangeException.
      string repetition = CanvasContext.Repeats[(int)repeat];
      Pattern pattern = new Pattern();
      pattern.Document = Document;
      pattern.ScriptHandler.Create(this, "createPattern", image, repetition);
      return pattern;
    }

    /// <summary>
    /// Creates the radial/circular gradient used to render boxes and circles.
    /// </summary>
    /// <param name="x0">The x axis coordinate of the start circle of the radial gradient.</param>
    /// <param name="y0">The y axis coordinate of the start circle of the radial gradient.</param>
    /// <param name="r0">The radius of the start circle of the radial gradient.</param>
    /// <param name="x1">The x axis coordinate of the end circle of the radial gradient.</param>
    /// <param name="y1">The y axis coordinate of the end circle of the radial gradient.</param>
    /// <param name="r1"> The radius of the end circle of the radial gradient.</param>
    /// <returns>A radial Gradient object.</returns>
    public Gradient CreateRadialGradient(int x0, int y0, int r0, int x1, int y1, int r1) {
      Gradient gradient = new Gradient();
      gradient.Document = Document;
      gradient.ScriptHandler.Create(this, "createRadialGradient", x0, y0, r0, x1, y1, r1);
      return gradient;
    }

    /// <summary>
    /// Adds a color and stop value to a gradient.
    /// </summary>
    /// <param name="gradient">The gradient, made by CreateLinearGradient or CreateRadialGradient.</param>
    /// <param name="stop">A value between 0.0 (beginning of gradient) and 1.0 (end of gradient).</param>
    /// <param name="color">Any CSS color notation, such as rgba(0,0,0, 0) to define.</param>
    public void AddColorStop(Gradient gradient, double stop, Color color) {
      gradient.ScriptHandler.ExecuteMethod("addColorStop", stop, color);
    }

    /// <summary>
    /// Returns a value indicating the type of end caps for lines drawn with this context. 
    /// </summary>
    public LineCap LineCap {
      get {
        // The browser string is mapped back to the enum by HTMLConvert.
        return HTMLConvert.ToEnum<LineCap>(this["lineCap"]);
      }
      set {
        this["lineCap"] = HTMLConvert.ToStr(value);
      }
    }

    /// <summary>
    /// Returns a value indicating the type of join types to use when connecting lines.
    /// </summary>
    public LineJoin LineJoin {
      get {
        return HTMLConvert.ToEnum<LineJoin>(this["lineJoin"]);
      }
      set {
        this["lineJoin"] = HTMLConvert.ToStr(value);
      }
    }

    /// <summary>
    /// Returns the current line width.
    /// </summary>
    public int LineWidth {
      get {
        return ScriptHandler.GetProperty<int>("lineWidth");
      }
      set {
        ScriptHandler.SetProperty("lineWidth", value);
      }
    }

    /// <summary>
    /// Returns the miter limit ratio.
    /// </summary>
    public int MiterLimit {
      get {
        return ScriptHandler.GetProperty<int>("miterLimit");
      }
      set {
        ScriptHandler.SetProperty("miterLimit", value);
      }
    }

    /// <summary>
    /// Draws a rectangle that is stroked (outlined) according to the current strokeStyle and filled according to the current fillStyle.
    /// </summary>
    /// <param name="left">The x axis coordinate of the rectangle's starting point.</param>
    /// <param name="top">The y axis coordinate of the rectangle's starting point.</param>
    /// <param name="width">The rectangle's width.</param>
    /// <param name="height">The rectangle's height.</param>
    public void Rect(int left, int top, int width, int height) {
      ScriptHandler.ExecuteMethod("rect", left, top, width,height);
    }

    /// <summary>
    /// Draws a rectangle that is filled according to the current fillStyle.
    /// </summary>
    /// <param name="left">The x axis coordinate of the rectangle's starting point.</param>
    /// <param name="top">The y axis coordinate of the rectangle's starting point.</param>
    /// <param name="width">The rectangle's width.</param>
    /// <param name="height">The rectangle's height.</param>
    public void FillRect(int left, int top, int width, int height) {
      ScriptHandler.ExecuteMethod("fillRect", left, top, width,height);
    }

    /// <summary>
    /// Draws a rectangle that is stroked (outlined) according to the current strokeStyle and filled according to the current fillStyle). 
    /// </summary>
    /// <param name="left">The x axis coordinate of the rectangle's starting point.</param>
    /// <param name="top">The y axis coordinate of the rectangle's starting point.</param>
    /// <param name="width">The rectangle's width.</param>
    /// <param name="height">The rectangle's height.</param>
    public void StrokeRect(int left, int top, int width, int height) {
      ScriptHandler.ExecuteMethod("strokeRect", left, top, width,height);
    }

    /// <summary>
    /// Clears all pixels on the canvas in the given rectangle to transparent black.
    /// </summary>
    /// <param name="left">The x axis coordinate of the rectangle's starting point.</param>
    /// <param name="top">The y axis coordinate of the rectangle's starting point.</param>
    /// <param name="width">The rectangle's width.</param>
    /// <param name="height">The rectangle's height.</param>
    public void ClearRect(int left, int top, int width, int height) {
      ScriptHandler.ExecuteMethod("clearRect", left, top, width, height);
    }

    /// <summary>
    /// Fills the path according to the fillStyle.
    /// </summary>
    public void Fill() {
      ScriptHandler.ExecuteMethod("fill");
    }

    /// <summary>
    /// Strokes the path according to the strokeStyle.
    /// </summary>
    public void Stroke() {
      ScriptHandler.ExecuteMethod("stroke");
    }

    /// <summary>
    /// Starts a new drawing path.
    /// </summary>
    public void BeginPath() {
      ScriptHandler.ExecuteMethod("beginPath");
    }

    /// <summary>
    /// Moves the virtual cursor.
    /// </summary>
    /// <param name="x">The x axis coordinate}</param>
    /// <param name="y">The y axis coordinate.</param>
    public void MoveTo(int x, int y) {
      ScriptHandler.ExecuteMethod("moveTo", x, y);
    }

    /// <summary>
    /// Closes the drawing path from the current position to one where the path started.
    /// </summary>
    public void ClosePath() {
      ScriptHandler.ExecuteMethod("closePath");
    }

    /// <summary>
    /// Moves the virtual cursor while drawing from it.
    /// </summary>
    /// <param name="x">The x axis coordinate.</param>
    /// <param name="y">The y axis coordinate.</param>
    public void LineTo(int x, int y) {
      ScriptHandler.ExecuteMethod("lineTo", x, y);
    }

    /// <summary>
    /// Converst the current drawing path into a clipping path.
    /// </summary>
    public void Clip() {
      ScriptHandler.ExecuteMethod("clip");
    }

    /// <summary>
    /// Creates a curve from the current virtual cursor position to the specific one using one named control point.
    /// </summary>
    /// <param name="cpx">The x axis coordinate of the control point.</param>
    /// <param name="cpy">The y axis coordinate of the control point.</param>
    /// <param name="x">The x axis coordinate of the end of the curve.</param>
    /// <param name="y">The y axis coordinate of the end of the curve.</param>
    public void QuadraticCurveTo(int cpx, int cpy, int x, int y) {
      ScriptHandler.ExecuteMethod("quadraticCurveTo", cpx, cpy, x, y);
    }

    /// <summary>
    /// Creates a curve from the current virtual cursor position to the specific one using two named control points.
    /// </summary>
    /// <param name="cpx">The x axis coordinate of the first control point.</param>
    /// <param name="cpy">The y axis coordinate of the first control point.</param>
    /// <param name="cp2x">The x axis coordinate of the second control point.</param>
    /// <param name="cp2y">The y axis coordinate of the second control point.</param>
    /// <param name="x">The x axis coordinate of the end of the curve.</param>
    /// <param name="y">The y axis coordinate of the end of the curve.</param>
    public void BezierCurveTo(int cpx, int cpy, int cp2x, int cp2y, int x, int y) {
      ScriptHandler.ExecuteMethod("bezierCurveTo", cpx, cpy, cp2x, cp2y, x, y);
    }

    /// <summary>
    /// Creates an arc/curve (used to create circles, or parts of circles).
    /// </summary>
    /// <param name="x">The x axis coordinate of the arc's center.</param>
    /// <param name="y">The y axis coordinate of the arc's center.</param>
    /// <param name="radius">The arc's radius.</param>
    /// <param name="from">The angle at which the arc starts in radians.</param>
    /// <param name="to">The angle at which the arc ends in radians, measured from the x axis.</param>
    public void Arc(int x, int y, int radius, double from, double to) {
      ScriptHandler.ExecuteMethod("arc", x, y, radius, from, to);
    }

    /// <summary>
    /// Creates an arc/curve with the given control points and radius, connected to the previous point by a straight line.
    /// </summary>
    /// <param name="x1">The x axis coordinate of the first control point.</param>
    /// <param name="y1">The y axis coordinate of the first control point.</param>
    /// <param name="x2">The x axis coordinate of the second control point.</param>
    /// <param name="y2">The y axis coordinate of the second control point.</param>
    /// <param name="radius">The arc's radius.</param>
    public void ArcTo(int x1, int y1, int x2, int y2, int radius) {
      ScriptHandler.ExecuteMethod("arcTo", x1, y1, x2, y2, radius);
    }

    /// <summary>
    /// Returns a value that is true if the specified point is in the current path, otherwise false. 
    /// </summary>
    /// <param name="x">The x axis coordinate of the point to check.</param>
    /// <param name="y">The y axis coordinate of the point to check.</param>
    /// <returns>True if point within drawing path.</returns>
    public bool IsPointInPath(int x, int y) {
      return ScriptHandler.FromHtmlValue<bool>(ScriptHandler.ExecuteFunction("isPointInPath", x, y));
    }

    /// <summary>
    /// Adds a scaling transformation to the canvas units horizontally and/or vertically
    /// </summary>
    /// <param name="zoomX">Scaling factor in the horizontal direction</param>
    /// <param name="zoomY">Scaling factor in the vertical direction</param>
    public void Scale(double zoomX, double zoomY) {
      ScriptHandler.ExecuteMethod("scale", zoomX, zoomY);
    }

    /// <summary>
    /// Adds a rotation to the transformation matrix.
    /// </summary>
    /// <param name="angle">The angle to rotate clockwise in radians.</param>
    public void Rotate(double angle) {
      ScriptHandler.ExecuteMethod("rotate", angle);
    }

    /// <summary>
    /// Adds a translation transformation to the current matrix.
    /// </summary>
    /// <param name="x">Distance to move in the horizontal direction.</param>
    /// <param name="y">Distance to move in the vertical direction.</param>
    public void Translate(int x, int y) {
      ScriptHandler.ExecuteMethod("translate", x, y);
    }

    /// <summary>
    /// Multiplies the current transformation with the matrix described by the arguments of this method. 
    /// </summary>
    /// <param name="scaleHorizontally">Scaling factor in the horizontal direction</param>
    /// <param name="skewHorizontally">Used internally for rotation in the horizontal direction</param>
    /// <param name="skewVertically">Used internally for rotation in the vertical direction</param>
    /// <param name="scalesVertically">Scaling factor in the vertical direction</param>
    /// <param name="moveHorizontally">Distance to move in the horizontal direction.</param>
    /// <param name="moveVertically">Distance to move in the vertical direction.</param>
    public void Transform(double scaleHorizontally, double skewHorizontally, double skewVertically, double scalesVertically, double moveHorizontally, double moveVertically) {
      ScriptHandler.ExecuteMethod("transform", scaleHorizontally, skewHorizontally, skewVertically, scalesVertically, moveHorizontally, moveVertically);
    }

    /// <summary>
    /// Resets the current transform to the identity matrix, and then invokes the transform() method with the same arguments this method.
    /// </summary>
    /// <param name="scaleHorizontally">Scaling factor in the horizontal direction</param>
    /// <param name="skewHorizontally">Used internally for rotation in the horizontal direction</param>
    /// <param name="skewVertically">Used internally for rotation in the vertical direction</param>
    /// <param name="scalesVertically">Scaling factor in the vertical direction</param>
    /// <param name="moveHorizontally">Distance to move in the horizontal direction</param>
    /// <param name="moveVertically">Distance to move in the vertical direction</param>
    public void SetTransform(double scaleHorizontally, double skewHorizontally, double skewVertically, double scalesVertically, double moveHorizontally, double moveVertically) {
      ScriptHandler.ExecuteMethod("setTransform", scaleHorizontally, skewHorizontally, skewVertically, scalesVertically, moveHorizontally, moveVertically);
    }

    /// <summary>
    /// Defines the font to use when drawing text.
    /// </summary>
    public CanvasFont Font {
      get {
        // Created once, then kept for the life of this context.
        if (fFont == null) {
          fFont = new CanvasFont();
          fFont.Document = Document;
          fFont.ScriptHandler.Reference = ScriptHandler.GetPropertyReference("font");
        }
        return fFont;
      }
    }

    /// <summary>
    /// Defines the text alignment on a text line.
    /// </summary>
    public TextAlign TextAlign {
      get {
        return HTMLConvert.ToEnum<TextAlign>(this["textAlign"]);
      }
      set {
        this["textAlign"] = HTMLConvert.ToStr(value);
      }
    }

    /// <summary>
    /// Defines the horisontal placement of text in a text line.
    /// </summary>
    public TextBaseline TextBaseline {
      get {
        return HTMLConvert.ToEnum<TextBaseline>(this["textBaseline"]);
      }
      set {
        this["textBaseline"] = HTMLConvert.ToStr(value);
      }
    }

    /// <summary>
    /// Fills text in a canvas.
    /// </summary>
    /// <param name="text">The text to draw.</param>
    /// <param name="x">The x axis coordinate of the point at which to begin drawing the text.</param>
    /// <param name="y">The y axis coordinate of the baseline of the text being drawn.</param>
    public void FillText(string text, int x, int y) {
      ScriptHandler.ExecuteMethod("fillText", text, x, y);
    }

    /// <summary>
    /// Strokes the specified text at the specified position.
    /// </summary>
    /// <param name="text">The text to draw.</param>
    /// <param name="x">The x axis coordinate of the point at which to begin drawing the text.</param>
    /// <param name="y">The y axis coordinate of the baseline of the text being drawn.</param>
    public void StrokeText(string text, int x, int y) {
      ScriptHandler.ExecuteMethod("strokeText", text, x, y);
    }

    /// <summary>
    /// Returns a TextMetrics object.
    /// </summary>
    /// <param name="text">The text to be measured.</param>
    /// <returns>A TextMetric object.</returns>
    public MeasureText MeasureText(string text) {
      MeasureText measureText = new MeasureText();
      measureText.Document = Document;
      // Width and other metrics are read from the object the browser returns.
      measureText.ScriptHandler.Create(this, "measureText", text);
      return measureText;
    }

    //Extended to accepts Img.
    public void DrawImage(Img image,int x, int y) {
      ScriptHandler.ExecuteMethod("drawImage", image, x, y);
    }

    /// <summary>
    /// Returns the width of the bitmap in the canvas.
    /// </summary>
    public int Width {
      get { return HTMLConvert.ToInt(ScriptHandler.GetProperty("canvas.width")); }
    }

    /// <summary>
    /// Returns the height of the bitmap in the canvas.
    /// </summary>
    public int Height {
      get { return HTMLConvert.ToInt( ScriptHandler.GetProperty("canvas.height")); }
      set {}
    }

    /// <summary>
    /// The image data of the whole bitmap in the canvas.
    /// </summary>
    public ImageData Data {
      get {
        return GetImageData(0, 0, Width, Height);
      }
    }

    /// <summary>
    /// Creates a new ImageData object.
    /// </summary>
    /// <param name="width">Width in pixels of the new ImageData.</param>
    /// <param name="height">Height in pixels of the new ImageData.</param>
    /// <returns>A new ImageData object with a specified width and height.</returns>
    public ImageData CreateImageData(int width, int height) {
      ImageData imageData = new ImageData();
      imageData.Document = Document;
      imageData.ScriptHandler.Create(this, "createImageData", width,height);
      return imageData;
    }

    /// <summary>
    /// Returns an ImageData object representing the underlying pixel data for the area of the canvas denoted by the rectangle whose corners are the four points (sx, sy), (sx+sw, sy), (sx+sw, sy+sh), (sx, sy+sh), in canvas coordinate space units. 
    /// </summary>
    /// <param name="left">The x axis coordinate of the top left corner of the rectangle being returned.</param>
    /// <param name="top">The y axis coordinate of the top left corner of the rectangle being returned.</param>
    /// <param name="width">The width in pixels of the rectangle being returned.</param>
    /// <param name="height">The height of the rectangle being returned.</param>
    /// <returns></returns>
    public ImageData GetImageData(int left, int top, int width, int height) {
      ImageData imageData = new ImageData();
      imageData.Document = Document;
      imageData.ScriptHandler.Create(this, "getImageData", left, top, width, height);
      return imageData;
    }

    /// <summary>
    /// Paints image data onto the canvas.
    /// </summary>
    /// <param name="imageData"></param>
    /// <param name="left"></param>
    /// <param name="top"></param>
    public void PutImageData(ImageData imageData, int left, int top) {
      ScriptHandler.ExecuteMethod("putImageData", imageData, left, top);
    }

    /// <summary>
    /// Defines the combied transparency of a graphical sttucture.
    /// </summary>
    public double GlobalAlpha {
      // Valid values run from 0.0 for clear to 1.0 for opaque.
      get { return HTMLConvert.ToDouble( this["globalAlpha"] ); }
      set { this["globalAlpha"] = HTMLConvert.ToStr(value); }
    }

    /// <summary>
    /// Sets how shapes and images are drawn onto the existing bitmap.
    /// </summary>
    public CompositeOperation GlobalCompositeOperation {
      get { return HTMLConvert.ToEnum<CompositeOperation>( this ["globalCompositeOperation"] ); }
      set { this ["globalCompositeOperation"] = HTMLConvert.ToStr(value); }
    }

    /// <summary>
    /// Saves the state of the current canvas context.
    /// </summary>
    public void Save() {
      // Save and Restore calls must be paired; Restore returns the most recent saved state.
      ScriptHandler.ExecuteMethod("save");
    }

    /// <summary>
    /// Restores the most recently saved canvas context.
    /// </summary>
    public void Restore() {
      ScriptHandler.ExecuteMethod("restore");
    }

  } // class CanvasContext
}
// namespace Scot
