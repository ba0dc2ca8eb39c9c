/*
 * Checks the conversion helpers directly, with no page or socket. It covers how ScriptHandler
 * writes C# values as script literals and reads answer text back, how strings are escaped, how CSS
 * lengths, keywords and enums map both ways, and how request paths and parameter lists are parsed.
 */
using System.Drawing;
using Scot;
using Xunit;

namespace Scot.Tests
{
    /// <summary>
    /// The conversions that every value going to or coming from the page passes through.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void ValuesGoToThePageAsScript()
        {
            Assert.Equal("true", ScriptHandler.ToHtmlValue(true));
            Assert.Equal("false", ScriptHandler.ToHtmlValue(false));
            Assert.Equal("-3", ScriptHandler.ToHtmlValue(-3));
            Assert.Equal("2.5", ScriptHandler.ToHtmlValue(2.5));
            Assert.Equal("0.25", ScriptHandler.ToHtmlValue(0.25f));
            // Quotes of both kinds and the newline are escaped with backslashes, and the whole
            // string is wrapped in double quotes; an Element below is written as its bare
            // expression.
            Assert.Equal("\"it\\'s \\\"q\\\"\\n\"", ScriptHandler.ToHtmlValue("it's \"q\"\n"));
            Assert.Equal("null", ScriptHandler.ToHtmlValue(null));
            Assert.Equal("\"Red\"", ScriptHandler.ToHtmlValue(Color.Red));
            Assert.Equal("document.body", ScriptHandler.ToHtmlValue(new Element("document.body")));
            Assert.Equal("1,\"a\",true", ScriptHandler.GetParamList(new object[] { 1, "a", true }));
        }

        [Fact]
        public void EscapesStringsForScript()
        {
            Assert.Equal("plain", "plain".Escape());
            Assert.Equal("a\\\\b\\'c\\\"d", "a\\b'c\"d".Escape());
            // Tab, CR and LF get their letter escapes, and any other control character shown
            // becomes a backslash and three octal digits.
            Assert.Equal("\\t\\r\\n\\001", "\t\r\n\u0001".Escape());
        }

        [Fact]
        public void ValuesComeBackFromThePage()
        {
            // Assert.Equal compares the boxed results, so with no target type "3.0" must come back
            // as the int 3, "2.5" as a double and "true" as a bool.
            Assert.Equal(3, ScriptHandler.FromHtmlValue("3.0"));
            Assert.Equal(2.5, ScriptHandler.FromHtmlValue("2.5"));
            Assert.Equal(true, ScriptHandler.FromHtmlValue("true"));
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), ((Color)ScriptHandler.FromHtmlValue("#ff0000")).ToArgb());
            // A "#" value becomes a Color only when it parses as hex, so "#zz" stays a string.
            Assert.Equal("#zz", ScriptHandler.FromHtmlValue("#zz"));
            // In rgba the alpha comes last, but in FromArgb it comes first, so the alpha here is
            // 0.
            Assert.Equal(Color.FromArgb(0, 1, 2, 3), ScriptHandler.FromHtmlValue<Color>("rgba(1, 2, 3, 0)"));
            Assert.Equal(7, ScriptHandler.FromHtmlValue<int>("7"));
            Assert.False(ScriptHandler.FromHtmlValue<bool>("false"));
            Assert.Equal("x", ScriptHandler.FromHtmlValue<string>("x"));
            Assert.Equal(12, ScriptHandler.FromHtmlValue("12", typeof(int)));
        }

        [Fact]
        public void ConvertsLengthsAndKeywords()
        {
            Assert.Equal(12f, ScriptHandler.StrToMetric("12px"));
            // A percentage becomes a fraction of 1, so "50%" is 0.5f, and an unknown word such as
            // "wide" gives 0.
            Assert.Equal(0.5f, ScriptHandler.StrToMetric("50%"));
            Assert.Equal(Metric.auto, ScriptHandler.StrToMetric("auto"));
            Assert.Equal(0f, ScriptHandler.StrToMetric("wide"));
            // 12.7f goes out as whole pixels, "12px", and 0.25f as the percentage "25%".
            Assert.Equal("12px", ScriptHandler.MetricToStr(12.7f));
            Assert.Equal("25%", ScriptHandler.MetricToStr(0.25f));
            Assert.Equal("inherit", ScriptHandler.MetricToStr(Metric.inherit));
            string[] keywords = { "xx-small", "x-small", "small", "medium", "large", "x-large", "xx-large", "smaller", "larger", "thin", "thick" };
            int[] metrics = { Metric.xxsmall, Metric.xsmall, Metric.small, Metric.medium, Metric.large, Metric.xlarge, Metric.xxlarge, Metric.smaller, Metric.larger, Metric.thin, Metric.thick };
            for (int i = 0; i < keywords.Length; i++)
            {
                Assert.Equal(keywords[i], ScriptHandler.MetricToStr(metrics[i]));
                Assert.Equal(metrics[i], ScriptHandler.StrToMetric(keywords[i]));
            }

            // Enum names are matched ignoring case, with "-" standing for "_", and an unknown name
            // falls back to Display.block.
            Assert.Equal(Display.inline_block, HTMLConvert.ToEnum<Display>("INLINE-block"));
            Assert.Equal(Display.block, HTMLConvert.ToEnum<Display>("unknown"));
            Assert.Equal("inline-block", HTMLConvert.ToStr(Display.inline_block));
            Assert.Equal("none", HTMLConvert.ToStr(Direction.None));
            // ToInt drops a "px" unit and keeps the sign, and a keyword such as "auto" gives 0.
            Assert.Equal(12, HTMLConvert.ToInt("12px"));
            Assert.Equal(-3, HTMLConvert.ToInt("-3"));
            Assert.Equal(-12, HTMLConvert.ToInt("-12px"));
            Assert.Equal(0, HTMLConvert.ToInt("auto"));
            Assert.Equal(1.5, HTMLConvert.ToDouble("1.5"));
        }

        [Fact]
        public void ParsesRequestsAndParameters()
        {
            HttpRequest request = new HttpRequest { Uri = "/app/main.htm?x=1.2/3" };
            // The query after "?" is ignored, even with its dot and slash, so Name, Path and
            // Extension come from the path alone; the root path gives "index", an empty Path and
            // "htm".
            Assert.Equal(new[] { "main", "/app", "htm" }, new[] { request.Name, request.Path, request.Extension });
            request.Uri = "/";
            Assert.Equal(new[] { "index", "", "htm" }, new[] { request.Name, request.Path, request.Extension });
            request.Uri = "/a.b/logo.PNG";
            // A dot in a directory is not taken for the extension, the extension keeps its case,
            // and a name without one defaults to "htm".
            Assert.Equal(new[] { "logo", "/a.b", "PNG" }, new[] { request.Name, request.Path, request.Extension });
            request.Uri = "/a.b/c";
            Assert.Equal(new[] { "c", "/a.b", "htm" }, new[] { request.Name, request.Path, request.Extension });

            StringCollection parameters = new StringCollection(new[] { "HostName=a", "host=b", "empty=" });
            // Keys match whole and ignoring case, so "Host" finds "host=b" and not "HostName=a",
            // while a missing key and an empty value both give "".
            Assert.Equal("b", parameters["Host"]);
            Assert.Equal("", parameters["empty"]);
            Assert.Equal("", parameters["missing"]);
        }
    }
}
