/*
 * Exposes a script-side style object as typed properties. Most accessors go through the
 * Style-keyed indexer, which uses the enum member's name as the property name and hands strings to
 * ScriptHandler. Typed properties convert on the way: colours through HTMLConvert.ToColor and
 * ColorTranslator.ToHtml, lengths through ScriptHandler's StrToMetric and MetricToStr, keywords
 * through HTMLConvert.ToEnum and ToStr, and integers through HTMLConvert.ToInt. Shorthand and
 * free-form properties pass their text unchanged. Nothing is cached except the background image
 * wrapper, so every other read goes back through ScriptHandler.
 */
using System;

namespace Scot
{
  public class CssStyle : JSobject
  {
    public CssStyle(String reference) 
      : base(reference)
    { }

    /// <summary>
    /// Style.ToString() yields the member name, so Style.fontFamily reads and writes the property
    /// fontFamily; most accessors below funnel through here.
    /// </summary>
    public string this[Style style]
    {
      get
      {
        return ScriptHandler.GetProperty(style.ToString());
      }
      set
      {
        ScriptHandler.SetProperty(style.ToString(), value);
      }
    }

    public System.Drawing.Color Color
    {
      get
      {
        // The page gives back rgb() notation for a colour that was not set by name.
        return HTMLConvert.ToColor(this[Style.color]);
      }
      set
      {
        // ColorTranslator.ToHtml writes a named colour by its name and any other colour as #RRGGBB
        // hex, dropping alpha: Color.FromArgb(128, 255, 0, 0) is written as #FF0000.
        this[Style.color] = System.Drawing.ColorTranslator.ToHtml(value);
      }
    }

    public string FontFamily
    {
      get
      {
        // Returned as ScriptHandler gives it, so a list of families stays one comma-separated
        // string.
        return this[Style.fontFamily];
      }
      set
      {
        this[Style.fontFamily] = value;
      }
    }

    public float FontSize
    {
      get
      {
        // The text is turned into a number by StrToMetric, and the setter goes back through
        // MetricToStr; every float property in this class uses this same pair.
        return ScriptHandler.StrToMetric(this[Style.fontSize]);
      }
      set
      {
        this[Style.fontSize] = ScriptHandler.MetricToStr(value);
      }
    }

    public FontStyle FontStyle
    {
      get
      {
        FontStyle result;
        // The parse is case-sensitive, so only text spelled exactly like a FontStyle member
        // matches; other text, including an empty string, falls back to FontStyle.normal.
        if (Enum.TryParse<FontStyle>(this[Style.fontStyle].ToString(), out result))
          return result;
        else
          return FontStyle.normal;
      }
      set
      {
        // Writes the member name as is, which the getter's case-sensitive parse reads back
        // unchanged.
        this[Style.fontStyle] = value.ToString();
      }
    }

    public float Left
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.left]);
      }
      set
      {
        this[Style.left] = ScriptHandler.MetricToStr(value);
      }
    }

    public float Top
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.top].ToString());
      }
      set
      {
        this[Style.top] = ScriptHandler.MetricToStr(value);
      }
    }
    public Position Position
    {
      get
      {
        Position result;
        // Parsed ignoring case, so a lowercase keyword still matches its capitalised enum member;
        // unrecognised text yields Position.Relative.
        if (Enum.TryParse<Position>(this[Style.position].ToString(), true, out result))
          return result;
        else
          return Position.Relative;
      }
      set
      {
        // Lowercased on write, so Position.Relative is written as relative.
        this[Style.position] = value.ToString().ToLower();
      }
    }

    public float Width
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.width]);
      }
      set
      {
        this[Style.width] = ScriptHandler.MetricToStr(value);
      }
    }

    public float Height
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.height]);
      }
      set
      {
        this[Style.height] = ScriptHandler.MetricToStr(value);
      }
    }

    public string BackGround
    {
      get
      {
        return this[Style.background];
      }
      set
      {
        this[Style.background] = value;
      }
    }

    public string backgroundAttachment
    {
      get
      {
        return this[Style.backgroundAttachment];
      }
      set
      {
        this[Style.backgroundAttachment] = value;
      }
    }

    public System.Drawing.Color BackgroundColor
    {
      get
      {
        return HTMLConvert.ToColor(this[Style.backgroundColor]);
      }
      set
      {
        this[Style.backgroundColor] = System.Drawing.ColorTranslator.ToHtml(value);
      }
    }

    Img fBackgroundImage;
    public Img BackgroundImage
    {
      get
      {
        // The wrapper is built once, from the reference GetPropertyReference returns for
        // backgroundImage, and reused on later reads.
        if (fBackgroundImage == null)
          fBackgroundImage = new Img(ScriptHandler.GetPropertyReference(Style.backgroundImage.ToString()));
        return fBackgroundImage;
      }
      set
      {
        // Hands the Img object itself to SetProperty under the literal name backgroundImage and
        // leaves the wrapper cached by the getter unchanged.
        ScriptHandler.SetProperty("backgroundImage", value);
      }
    }

    public string BackgroundPosition
    {
      get
      {
        // Raw text, so a two-part position such as 50% 0 stays one string.
        return this[Style.backgroundPosition];
      }
      set
      {
        this[Style.backgroundPosition] = value;
      }
    }

    public BackgroundRepeat BackgroundRepeat
    {
      get
      {
        // Keywords go through HTMLConvert.ToEnum on read and HTMLConvert.ToStr on write; the same
        // pair serves every enum-valued property after this one.
        return HTMLConvert.ToEnum<BackgroundRepeat>(this[Style.backgroundRepeat]);
      }
      set
      {
        this[Style.backgroundRepeat] = HTMLConvert.ToStr(value);
      }
    }

    public string Border
    {
      get
      {
        // A shorthand passed through as raw text; it is not split into width, style and colour
        // here.
        return this[Style.border];
      }
      set
      {
        this[Style.border] = value;
      }
    }

    public string BorderBottom
    {
      get
      {
        return this[Style.borderBottom];
      }
      set
      {
        this[Style.borderBottom] = value;
      }
    }

    public System.Drawing.Color BorderBottomColor
    {
      get
      {
        // Side colours convert like Color: ToColor on read and ColorTranslator.ToHtml on write, so
        // an alpha channel set here is not kept.
        return HTMLConvert.ToColor(this[Style.borderBottomColor]);
      }
      set
      {
        this[Style.borderBottomColor] = System.Drawing.ColorTranslator.ToHtml(value);
      }
    }

    public BorderStyle BorderBottomStyle
    {
      get
      {
        // The four side styles and OutlineStyle all share the BorderStyle enum, so one keyword set
        // converts for each side and for the outline.
        return HTMLConvert.ToEnum<BorderStyle>(this[Style.borderBottomStyle]);
      }
      set
      {
        this[Style.borderBottomStyle] = HTMLConvert.ToStr(value);
      }
    }

    public float BorderBottomWidth
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.borderBottomWidth]);
      }
      set
      {
        this[Style.borderBottomWidth] = ScriptHandler.MetricToStr(value);
      }
    }


    public System.Drawing.Color BorderColor
    {
      get
      {
        return HTMLConvert.ToColor(this[Style.borderColor]);
      }
      set
      {
        this[Style.borderColor] = System.Drawing.ColorTranslator.ToHtml(value);
      }
    }

    public string BorderLeft
    {
      get
      {
        return this[Style.borderLeft];
      }
      set
      {
        this[Style.borderLeft] = value;
      }
    }

    public System.Drawing.Color BorderLeftColor
    {
      get
      {
        return HTMLConvert.ToColor(this[Style.borderLeftColor]);
      }
      set
      {
        this[Style.borderLeftColor] = System.Drawing.ColorTranslator.ToHtml(value);
      }
    }

    public BorderStyle BorderLeftStyle
    {
      get
      {
        return HTMLConvert.ToEnum<BorderStyle>(this[Style.borderLeftStyle]);
      }
      set
      {
        this[Style.borderLeftStyle] = HTMLConvert.ToStr(value);
      }
    }

    public float BorderLeftWidth
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.borderLeftWidth]);
      }
      set
      {
        this[Style.borderLeftWidth] = ScriptHandler.MetricToStr(value);
      }
    }

    public string BorderRight
    {
      get
      {
        return this[Style.borderRight];
      }
      set
      {
        this[Style.borderRight] = value;
      }
    }

    public System.Drawing.Color BorderRightColor
    {
      get
      {
        return HTMLConvert.ToColor(this[Style.borderRightColor]);
      }
      set
      {
        this[Style.borderRightColor] = System.Drawing.ColorTranslator.ToHtml(value);
      }
    }


    public BorderStyle BorderRightStyle
    {
      get
      {
        return HTMLConvert.ToEnum<BorderStyle>(this[Style.borderRightStyle]);
      }
      set
      {
        this[Style.borderRightStyle] = HTMLConvert.ToStr(value);
      }
    }

    public float BorderRightWidth
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.borderRightWidth]);
      }
      set
      {
        this[Style.borderRightWidth] = ScriptHandler.MetricToStr(value);
      }
    }

    public BorderStyle BorderStyle
    {
      get
      {
        return HTMLConvert.ToEnum<BorderStyle>(this[Style.borderStyle]);
      }
      set
      {
        this[Style.borderStyle] = HTMLConvert.ToStr(value);
      }
    }

    public string BorderTop
    {
      get
      {
        return this[Style.borderTop];
      }
      set
      {
        this[Style.borderTop] = value;
      }
    }

    public System.Drawing.Color BorderTopColor
    {
      get
      {
        return HTMLConvert.ToColor(this[Style.borderTopColor]);
      }
      set
      {
        this[Style.borderTopColor] = System.Drawing.ColorTranslator.ToHtml(value);
      }
    }

    public BorderStyle BorderTopStyle
    {
      get
      {
        return HTMLConvert.ToEnum<BorderStyle >(this[Style.borderTopStyle]);
      }
      set
      {
        this[Style.borderTopStyle] = HTMLConvert.ToStr(value);
      }
    }

    public float BorderTopWidth
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.borderTopWidth]);
      }
      set
      {
        this[Style.borderTopWidth] = ScriptHandler.MetricToStr(value);
      }
    }
    public float BorderWidth
    {
      get
      {
        // Typed as a single float and converted with StrToMetric, unlike Border, Margin and
        // Padding, whose shorthand text passes through as strings.
        return ScriptHandler.StrToMetric(this[Style.borderWidth]);
      }
      set
      {
        this[Style.borderWidth] = ScriptHandler.MetricToStr(value);
      }
    }

    public string Outline
    {
      get
      {
        return this[Style.outline];
      }
      set
      {
        this[Style.outline] = value;
      }
    }

    public System.Drawing.Color OutlineColor
    {
      get
      {
        return HTMLConvert.ToColor(this[Style.outlineColor]);
      }
      set
      {
        this[Style.outlineColor] = System.Drawing.ColorTranslator.ToHtml(value);
      }
    }

    public BorderStyle OutlineStyle
    {
      get
      {
        return HTMLConvert.ToEnum<BorderStyle>(this[Style.outlineStyle]);
      }
      set
      {
        this[Style.outlineStyle] = HTMLConvert.ToStr(value);
      }
    }

    public float OutlineWidth
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.outlineWidth]);
      }
      set
      {
        this[Style.outlineWidth] = ScriptHandler.MetricToStr(value);
      }
    }

    public string Margin
    {
      get
      {
        // Shorthand text such as 1px 2px goes through unchanged; the four side properties below
        // read and write single numbers instead.
        return this[Style.margin];
      }
      set
      {
        this[Style.margin] = value;
      }
    }

    public float MarginBottom
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.marginBottom]);
      }
      set
      {
        this[Style.marginBottom] = ScriptHandler.MetricToStr(value);
      }
    }

    public float MarginLeft
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.marginLeft]);
      }
      set
      {
        this[Style.marginLeft] = ScriptHandler.MetricToStr(value);
      }
    }

    public float MarginRight
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.marginRight]);
      }
      set
      {
        this[Style.marginRight] = ScriptHandler.MetricToStr(value);
      }
    }

    public float MarginTop
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.marginTop]);
      }
      set
      {
        this[Style.marginTop] = ScriptHandler.MetricToStr(value);
      }
    }

    public string Padding
    {
      get
      {
        return this[Style.padding];
      }
      set
      {
        this[Style.padding] = value;
      }
    }

    public float PaddingBottom
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.paddingBottom]);
      }
      set
      {
        this[Style.paddingBottom] = ScriptHandler.MetricToStr(value);
      }
    }

    public float PaddingLeft
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.paddingLeft]);
      }
      set
      {
        this[Style.paddingLeft] = ScriptHandler.MetricToStr(value);
      }
    }

    public float PaddingRight
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.paddingRight]);
      }
      set
      {
        this[Style.paddingRight] = ScriptHandler.MetricToStr(value);
      }
    }

    public float PaddingTop
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.paddingTop]);
      }
      set
      {
        this[Style.paddingTop] = ScriptHandler.MetricToStr(value);
      }
    }

    public string CssText
    {
      get
      {
        // Reads or replaces the whole inline declaration text as one string through the same
        // indexer, so writing it replaces the inline declarations the other accessors read.
        return this[Style.cssText];
      }
      set
      {
        this[Style.cssText] = value;
      }
    }

    public float Bottom
    {
      get
      {
        // Bottom and Right convert like Left and Top, so all four offsets share the metric pair.
        return ScriptHandler.StrToMetric(this[Style.bottom]);
      }
      set
      {
        this[Style.bottom] = ScriptHandler.MetricToStr(value);
      }
    }

    /// <summary>
    /// A keyword: none, left, right or both.
    /// </summary>
    public string Clear
    {
      get
      {
        return this[Style.clear];
      }
      set
      {
        this[Style.clear] = value;
      }
    }

    public string Clip
    {
      get
      {
        // Kept as raw text; a rect() value is not parsed into numbers here.
        return this[Style.clip];
      }
      set
      {
        this[Style.clip] = value;
      }
    }

    public CssFloat CssFloat
    {
      get
      {
        // The DOM names the float property cssFloat, and the member name Style.cssFloat is passed
        // through as that property name.
        return HTMLConvert.ToEnum<CssFloat>(this[Style.cssFloat]);
      }
      set
      {
        this[Style.cssFloat] = HTMLConvert.ToStr(value);
      }
    }

    public Cursor Cursor
    {
      get
      {
        return HTMLConvert.ToEnum<Cursor>(this[Style.cursor]);
      }
      set
      {
        this[Style.cursor] = HTMLConvert.ToStr(value);
      }
    }

    public Display Display
    {
      get
      {
        return HTMLConvert.ToEnum<Display>(this[Style.display]);
      }
      set
      {
        this[Style.display] = HTMLConvert.ToStr(value);
      }
    }

    public float MaxHeight
    {
      get
      {
        // Min and max sizes use the same metric pair as Width and Height; a keyword value such as
        // none reaches StrToMetric as text.
        return ScriptHandler.StrToMetric(this[Style.maxHeight]);
      }
      set
      {
        this[Style.maxHeight] = ScriptHandler.MetricToStr(value);
      }
    }

    public float MaxWidth
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.maxWidth]);
      }
      set
      {
        this[Style.maxWidth] = ScriptHandler.MetricToStr(value);
      }
    }

    public float MinHeight
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.minHeight]);
      }
      set
      {
        this[Style.minHeight] = ScriptHandler.MetricToStr(value);
      }
    }

    public float MinWidth
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.minWidth]);
      }
      set
      {
        this[Style.minWidth] = ScriptHandler.MetricToStr(value);
      }
    }
    public Overflow Overflow
    {
      get
      {
        return HTMLConvert.ToEnum<Overflow>(this[Style.overflow]);
      }
      set
      {
        this[Style.overflow] = HTMLConvert.ToStr(value);
      }
    }

    public float Right
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.right]);
      }
      set
      {
        this[Style.right] = ScriptHandler.MetricToStr(value);
      }
    }

    public VerticalAlign VerticalAlign
    {
      get
      {
        return HTMLConvert.ToEnum<VerticalAlign>(this[Style.verticalAlign]);
      }
      set
      {
        this[Style.verticalAlign] = HTMLConvert.ToStr(value);
      }
    }
    public Visibility Visibility
    {
      get
      {
        return HTMLConvert.ToEnum<Visibility>(this[Style.visibility]);
      }
      set
      {
        this[Style.visibility] = HTMLConvert.ToStr(value);
      }
    }
    public int ZIndex
    {
      get
      {
        // Converted with HTMLConvert.ToInt on read and plain int ToString on write, so the indexer
        // receives digits such as 10 rather than a length with units.
        return HTMLConvert.ToInt(this[Style.zIndex]);
      }
      set
      {
        this[Style.zIndex] = value.ToString();
      }
    }
    public int Orphans
    {
      get
      {
        // Uses the same integer conversion as ZIndex instead of the metric pair, since orphans is
        // a count of lines; Widows below does the same.
        return HTMLConvert.ToInt(this[Style.orphans]);
      }
      set
      {
        this[Style.orphans] = value.ToString();
      }
    }
    /// <summary>
    /// PageBreakAfter, PageBreakBefore and PageBreakInside share the PageBreak enum and differ only
    /// in the Style key passed to the indexer.
    /// </summary>
    public PageBreak PageBreakAfter
    {
      get
      {
        return HTMLConvert.ToEnum<PageBreak>(this[Style.pageBreakAfter]);
      }
      set
      {
        this[Style.pageBreakAfter] = HTMLConvert.ToStr(value);
      }
    }

    public PageBreak PageBreakBefore
    {
      get
      {
        return HTMLConvert.ToEnum<PageBreak>(this[Style.pageBreakBefore]);
      }
      set
      {
        this[Style.pageBreakBefore] = HTMLConvert.ToStr(value);
      }
    }
    public PageBreak PageBreakInside
    {
      get
      {
        return HTMLConvert.ToEnum<PageBreak>(this[Style.pageBreakInside]);
      }
      set
      {
        this[Style.pageBreakInside] = HTMLConvert.ToStr(value);
      }
    }

    public int Widows
    {
      get
      {
        return HTMLConvert.ToInt(this[Style.widows]);
      }
      set
      {
        this[Style.widows] = value.ToString();
      }
    }

    public BorderCollapse BorderCollapse
    {
      get
      {
        return HTMLConvert.ToEnum<BorderCollapse>(this[Style.borderCollapse]);
      }
      set
      {
        this[Style.borderCollapse] = HTMLConvert.ToStr(value);
      }
    }

    public float BorderSpacing
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.borderSpacing]);
      }
      set
      {
        this[Style.borderSpacing] = ScriptHandler.MetricToStr(value);
      }
    }

    public CaptionSide CaptionSide
    {
      get
      {
        return HTMLConvert.ToEnum<CaptionSide>(this[Style.captionSide]);
      }
      set
      {
        this[Style.captionSide] = HTMLConvert.ToStr(value);
      }
    }

    public EmptyCells EmptyCells
    {
      get
      {
        return HTMLConvert.ToEnum<EmptyCells>(this[Style.emptyCells]);
      }
      set
      {
        this[Style.emptyCells] = HTMLConvert.ToStr(value);
      }
    }

    public TableLayout TableLayout
    {
      get
      {
        return HTMLConvert.ToEnum<TableLayout>(this[Style.tableLayout]);
      }
      set
      {
        this[Style.tableLayout] = HTMLConvert.ToStr(value);
      }
    }

    public TextDirection Direction
    {
      get
      {
        // The C# name Direction differs from its key: it reads and writes Style.direction through
        // the TextDirection enum.
        return HTMLConvert.ToEnum<TextDirection>(this[Style.direction]);
      }
      set
      {
        this[Style.direction] = HTMLConvert.ToStr(value);
      }
    }

    public string Font
    {
      get
      {
        return this[Style.font];
      }
      set
      {
        this[Style.font] = value;
      }
    }

    public double FontSizeAdjust
    {
      get
      {
        return HTMLConvert.ToDouble(this[Style.fontSizeAdjust]);
      }
      set
      {
        this[Style.fontSizeAdjust] = HTMLConvert.ToStr(value);
      }
    }

    public FontVariant FontVariant
    {
      get
      {
        return HTMLConvert.ToEnum<FontVariant>(this[Style.fontVariant]);
      }
      set
      {
        this[Style.fontVariant] = HTMLConvert.ToStr(value);
      }
    }

    public FontWeight FontWeight
    {
      get
      {
        return HTMLConvert.ToEnum<FontWeight>(this[Style.fontWeight]);
      }
      set
      {
        this[Style.fontWeight] = HTMLConvert.ToStr(value);
      }
    }

    public float LetterSpacing
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.letterSpacing]);
      }
      set
      {
        this[Style.letterSpacing] = ScriptHandler.MetricToStr(value);
      }
    }

    public string LineHeight
    {
      get
      {
        // Kept as a string, so unitless, percentage and length forms all pass through without
        // metric conversion.
        return this[Style.lineHeight];
      }
      set
      {
        this[Style.lineHeight] = value;
      }
    }

    public string Quotes
    {
      get
      {
        return this[Style.quotes];
      }
      set
      {
        this[Style.quotes] = value;
      }
    }

    public CssTextAlign TextAlign
    {
      get
      {
        return HTMLConvert.ToEnum<CssTextAlign>(this[Style.textAlign]);
      }
      set
      {
        this[Style.textAlign] = HTMLConvert.ToStr(value);
      }
    }

    public TextDecoration TextDecoration
    {
      get
      {
        return HTMLConvert.ToEnum<TextDecoration>(this[Style.textDecoration]);
      }
      set
      {
        this[Style.textDecoration] = HTMLConvert.ToStr(value);
      }
    }

    public float TextIndent
    {
      get
      {
        return ScriptHandler.StrToMetric(this[Style.textIndent]);
      }
      set
      {
        this[Style.textIndent] = ScriptHandler.MetricToStr(value);
      }
    }

    public string TextShadow
    {
      get
      {
        // Raw text; offsets, blur and colour stay in one unparsed string.
        return this[Style.textShadow];
      }
      set
      {
        this[Style.textShadow] = value;
      }
    }

    public TextTransform TextTransform
    {
      get
      {
        return HTMLConvert.ToEnum<TextTransform>(this[Style.textTransform]);
      }
      set
      {
        this[Style.textTransform] = HTMLConvert.ToStr(value);
      }
    }

    public UnicodeBidi UnicodeBidi
    {
      get
      {
        return HTMLConvert.ToEnum<UnicodeBidi>(this[Style.unicodeBidi]);
      }
      set
      {
        this[Style.unicodeBidi] = HTMLConvert.ToStr(value);
      }
    }
    public WhiteSpace WhiteSpace
    {
      get
      {
        // Last of the keyword properties; like the others it re-reads through ScriptHandler on
        // each access, with nothing cached.
        return HTMLConvert.ToEnum<WhiteSpace>(this[Style.whiteSpace]);
      }
      set
      {
        this[Style.whiteSpace] = HTMLConvert.ToStr(value);
      }
    }
    }
}
