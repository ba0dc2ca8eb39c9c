/*
 * Checks how forms, selects, tables and a 2D canvas context turn into script frames, and how
 * reading them becomes queries that the Page answers. Elements found with GetElementsById send
 * nothing and are written as document.getElementById(...) expressions, while created elements and
 * objects returned by calls get page globals, shown as $1, $2 in order of first use. Every read
 * holds the document until Page.Answer replies, so the answers chosen here, not a real page,
 * decide what the document sees; the values read go into a queue that is checked at the end.
 */
using System.Collections.Concurrent;
using System.Drawing;
using Scot;
using Xunit;

namespace Scot.Tests
{
    public class FormTests
    {
        [Fact]
        public void FillsAndReadsAForm()
        {
            TestDocument document = new TestDocument();
            ConcurrentQueue<object> read = new ConcurrentQueue<object>();
            document.Connect = d =>
            {
                // This only looks up the existing element: no frame is sent for it, and later
                // scripts refer to it by id.
                InputForm form = d.GetElementsById<InputForm>("f");
                form.OnReset += (sender, e) => read.Enqueue("reset");
                InputText text = d.CreateElement<InputText>();
                text.Value = "Ada";
                text.ReadOnly = false;
                form.AppendChild(text);
                d.CreateElement<InputCheckbox>().Checked = true;
                Select select = d.CreateElement<Select>();
                // Adding an option creates it as a global, sets its text, queries the text back
                // and only then adds it to the select, as the frames below show.
                select.Options.Add("one");
                select.Options[0].Selected = true;
                read.Enqueue(select.Options[0].Text);
                // Enumerating the options first asks for options.length and then for each option's
                // text by index; the reply "2" makes the loop see two options even though one was
                // added.
                foreach (Option option in select.Options)
                    read.Enqueue(option.Text);
                // Form elements are counted through the form's length and then read as
                // elements[i].tagName.
                foreach (Element element in form.Elements)
                    read.Enqueue(element.TagName);
                // Indexing asks the page again instead of reusing the loop's answer.
                read.Enqueue(form.Elements[1].TagName);
                form.Reset();
            };
            using (Page page = new Page(document))
            {
                page.Send("E:Window.OnConnect");
                foreach (string script in new[] {
                    "$1=document.createElement(\"Input\");",
                    "$1.type=\"text\"",
                    "$1.value=\"Ada\"",
                    "$1.readOnly=false",
                    "document.getElementById(\"f\").appendChild($1);",
                    "$2=document.createElement(\"Input\");",
                    "$2.type=\"checkbox\"",
                    "$2.checked=true",
                    "$3=document.createElement(\"select\");",
                    "$4=document.createElement(\"option\");",
                    "$4.text=\"one\"" })
                    Assert.Equal(script, page.Receive());
                // This query comes from Options.Add, and its answer is not among the values read.
                Assert.Equal("AppSocket.send(\"A:\"+$4.text.toString());", page.Answer("one"));
                Assert.Equal("$3.add($4,null);", page.Receive());
                Assert.Equal("$3.options[0].selected=true", page.Receive());
                Assert.Equal("AppSocket.send(\"A:\"+$3.options[0].text.toString());", page.Answer("one"));
                Assert.Equal("AppSocket.send(\"A:\"+$3.options.length.toString());", page.Answer("2"));
                Assert.Equal("AppSocket.send(\"A:\"+$3.options[0].text.toString());", page.Answer("one"));
                Assert.Equal("AppSocket.send(\"A:\"+$3.options[1].text.toString());", page.Answer("two"));
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementById(\"f\").length.toString());", page.Answer("2"));
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementById(\"f\").elements[0].tagName.toString());", page.Answer("INPUT"));
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementById(\"f\").elements[1].tagName.toString());", page.Answer("SELECT"));
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementById(\"f\").elements[1].tagName.toString());", page.Answer("SELECT"));
                Assert.Equal("document.getElementById(\"f\").reset();", page.Receive());
                // The frame after reset() is the onreset handler script; replying with its event
                // raises OnReset and adds the seventh value, "reset".
                page.Send("E:" + EventTests.EventId(page.Receive(), "onreset") + ".onreset:");
                Page.Wait(() => read.Count == 7);
                // One value comes from the direct read, two from the options loop, two tag names
                // from the elements loop, one from the indexed read, and then the reset.
                Assert.Equal(new object[] { "one", "one", "two", "INPUT", "SELECT", "SELECT", "reset" }, read);
            }
        }

        [Fact]
        public void ReadsAndChangesATable()
        {
            TestDocument document = new TestDocument();
            ConcurrentQueue<object> read = new ConcurrentQueue<object>();
            document.Connect = d =>
            {
                Table table = d.GetElementsById<Table>("t");
                table.insertRow(0);
                // Rows are enumerated the way options are: first rows.length, then
                // rows[i].cells[0].innerHTML for each row.
                foreach (Row row in table.Rows)
                    read.Enqueue(row.Cells[0].Text);
                // The cells.length answer "3" is read as the int 3.
                read.Enqueue(table.Rows[1].Cells.Count);
                table.DeleteRow(1);
                // CreateCaption stores the caption as global $1, yet setting and reading
                // Caption.Text go through the table's caption property by id.
                table.CreateCaption();
                table.Caption.Text = "Sums";
                read.Enqueue(table.Caption.Text);
                // THead and TFoot are read through the table's tHead and tFoot properties, and no
                // frame creates them.
                read.Enqueue(table.THead.TagName);
                read.Enqueue(table.TFoot.TagName);
            };
            using (Page page = new Page(document))
            {
                page.Send("E:Window.OnConnect");
                Assert.Equal("document.getElementById(\"t\").insertRow(0);", page.Receive());
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementById(\"t\").rows.length.toString());", page.Answer("2"));
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementById(\"t\").rows[0].cells[0].innerHTML.toString());", page.Answer("a"));
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementById(\"t\").rows[1].cells[0].innerHTML.toString());", page.Answer("b"));
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementById(\"t\").rows[1].cells.length.toString());", page.Answer("3"));
                Assert.Equal("document.getElementById(\"t\").deleteRow(1);", page.Receive());
                Assert.Equal("$1=document.getElementById(\"t\").createCaption();", page.Receive());
                Assert.Equal("document.getElementById(\"t\").caption.innerHTML=\"Sums\"", page.Receive());
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementById(\"t\").caption.innerHTML.toString());", page.Answer("Sums"));
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementById(\"t\").tHead.tagName.toString());", page.Answer("THEAD"));
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementById(\"t\").tFoot.tagName.toString());", page.Answer("TFOOT"));
                Page.Wait(() => read.Count == 6);
                Assert.Equal(new object[] { "a", "b", 3, "Sums", "THEAD", "TFOOT" }, read);
            }
        }

        [Fact]
        public void DrawsOnACanvas()
        {
            TestDocument document = new TestDocument();
            ConcurrentQueue<object> read = new ConcurrentQueue<object>();
            document.Connect = d =>
            {
                // The context is written as the canvas's getContext('2d') expression, so each call
                // is prefixed with it.
                CanvasContext context = d.GetElementsById<Canvas>("c").Context;
                Img image = d.GetElementsById<Img>("i");
                context.BeginPath();
                context.QuadraticCurveTo(1, 2, 3, 4);
                context.DrawImage(image, 5, 6);
                // Direction.Vertical is sent as "repeat-y"; the pattern, the text metrics, both
                // image data objects, the gradient and the full-canvas data each become a new
                // global, $1 to $6 in turn.
                context.CreatePattern(image, Direction.Vertical);
                // The width answer "21.5" is read as 21.
                read.Enqueue(context.MeasureText("hello").Width);
                ImageData data = context.GetImageData(0, 0, 2, 2);
                // PutImageData passes the existing global $3 instead of creating another.
                context.PutImageData(data, 7, 8);
                // The image data indexer returns the answer text, so "2" and "3" stay strings,
                // while context.Width reads the canvas width as the number 100.
                read.Enqueue(data["width"]);
                read.Enqueue(context.CreateImageData(3, 3)["height"]);
                read.Enqueue(context.Width);
                context.BezierCurveTo(1, 2, 3, 4, 5, 6);
                // The color goes out by its name, "Red".
                context.AddColorStop(context.CreateLinearGradient(0, 0, 4, 0), 0.5, Color.Red);
                // Data first asks for the canvas width and height, 40 and 30, then fetches
                // getImageData(0,0,40,30) as $6 and reads its width.
                read.Enqueue(context.Data["width"]);
            };
            using (Page page = new Page(document))
            {
                string context = "document.getElementById(\"c\").getContext('2d')";
                page.Send("E:Window.OnConnect");
                Assert.Equal(context + ".beginPath();", page.Receive());
                Assert.Equal(context + ".quadraticCurveTo(1,2,3,4);", page.Receive());
                Assert.Equal(context + ".drawImage(document.getElementById(\"i\"),5,6);", page.Receive());
                Assert.Equal("$1=" + context + ".createPattern(document.getElementById(\"i\"),\"repeat-y\");", page.Receive());
                Assert.Equal("$2=" + context + ".measureText(\"hello\");", page.Receive());
                Assert.Equal("AppSocket.send(\"A:\"+$2.width.toString());", page.Answer("21.5"));
                Assert.Equal("$3=" + context + ".getImageData(0,0,2,2);", page.Receive());
                Assert.Equal(context + ".putImageData($3,7,8);", page.Receive());
                Assert.Equal("AppSocket.send(\"A:\"+$3.width.toString());", page.Answer("2"));
                Assert.Equal("$4=" + context + ".createImageData(3,3);", page.Receive());
                Assert.Equal("AppSocket.send(\"A:\"+$4.height.toString());", page.Answer("3"));
                Assert.Equal("AppSocket.send(\"A:\"+" + context + ".canvas.width.toString());", page.Answer("100"));
                Assert.Equal(context + ".bezierCurveTo(1,2,3,4,5,6);", page.Receive());
                Assert.Equal("$5=" + context + ".createLinearGradient(0,0,4,0);", page.Receive());
                Assert.Equal("$5.addColorStop(0.5,\"Red\");", page.Receive());
                Assert.Equal("AppSocket.send(\"A:\"+" + context + ".canvas.width.toString());", page.Answer("40"));
                Assert.Equal("AppSocket.send(\"A:\"+" + context + ".canvas.height.toString());", page.Answer("30"));
                Assert.Equal("$6=" + context + ".getImageData(0,0,40,30);", page.Receive());
                Assert.Equal("AppSocket.send(\"A:\"+$6.width.toString());", page.Answer("40"));
                Page.Wait(() => read.Count == 5);
                Assert.Equal(new object[] { 21, "2", "3", 100, "40" }, read);
            }
        }
    }
}
