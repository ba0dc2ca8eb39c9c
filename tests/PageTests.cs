/*
 * Checks the scripts that building a page sends, the queries that reading it sends and how their
 * answers convert, and the calls to the user's window. Each test starts the document with
 * "E:Window.OnConnect", then receives frames in exactly the order the document's calls made them,
 * answering the queries through Page.Answer.
 */
using System.Collections.Concurrent;
using System.Drawing;
using Scot;
using Xunit;

namespace Scot.Tests
{
    public class PageTests
    {
        [Fact]
        public void BuildsAndChangesAPage()
        {
            TestDocument document = new TestDocument();
            document.Connect = d =>
            {
                Element p = d.CreateElement<Element>("p");
                // The text goes out as innerHTML, with "<" as "&lt;" and the CR-LF pair as "<br>".
                p.Text = "a<b\r\nc";
                d.Body.AppendChild(p);
                Element q = d.CreateElement<Element>("p");
                // insertBefore takes the new node first and the reference node second, and
                // replaceChild then puts p in q's place.
                d.Body.InsertBefore(q, p);
                d.Body.ReplaceChild(p, q);
                // p stays global $1 after removal, so the later attribute and style changes still
                // reach it.
                d.Body.RemoveChild(p);
                // AppendTag appends a created tag, sets the id on the body's lastChild and returns
                // an element addressed by that id, so its text is set through
                // getElementById("e1"), with the apostrophe as "&#39;".
                d.Body.AppendTag<Element>("em", "e1").Text = "it's";
                p.Attribute["title"] = "t";
                p.Style.Outline = "1px solid red";
                // Both style properties go out under their camelCase script names, whatever the
                // case of the C# member.
                p.Style.backgroundAttachment = "fixed";
                d.Title = "New";
                Img img = d.CreateElement<Img>("img");
                // Numeric image attributes are sent as quoted strings, "30" and "2".
                img.Height = 30;
                img.Vspace = 2;
                d.CreateElement<Anchor>("a").Href = "x.htm";
                // Checkbox and button inputs are created as "Input" and then get their type.
                d.CreateElement<InputCheckbox>().Checked = true;
            };
            using (Page page = new Page(document))
            {
                page.Send("E:Window.OnConnect");
                foreach (string script in new[] {
                    "$1=document.createElement(\"p\");",
                    "$1.innerHTML=\"a&lt;b<br>c\"",
                    "document.body.appendChild($1);",
                    "$2=document.createElement(\"p\");",
                    "document.body.insertBefore($2,$1);",
                    "document.body.replaceChild($1,$2);",
                    "document.body.removeChild($1);",
                    "document.body.appendChild(document.createElement(\"em\"));",
                    "document.body.lastChild.id=\"e1\"",
                    "document.getElementById(\"e1\").innerHTML=\"it&#39;s\"",
                    "$1.setAttribute(\"title\",\"t\");",
                    "$1.style.outline=\"1px solid red\"",
                    "$1.style.backgroundAttachment=\"fixed\"",
                    "document.title=\"New\"",
                    "$3=document.createElement(\"img\");",
                    "$3.height=\"30\"",
                    "$3.vspace=\"2\"",
                    "$4=document.createElement(\"a\");",
                    "$4.href=\"x.htm\"",
                    "$5=document.createElement(\"Input\");",
                    "$5.type=\"checkbox\"",
                    "$5.checked=true" })
                    Assert.Equal(script, page.Receive());
            }
        }

        [Fact]
        public void ReadsThePageBack()
        {
            TestDocument document = new TestDocument();
            ConcurrentQueue<object> read = new ConcurrentQueue<object>();
            document.Connect = d =>
            {
                // The innerHTML answer "one &amp; two" comes back decoded as "one & two".
                read.Enqueue(d.GetElementsById<Element>("p1").Text);
                Collection<Element> paragraphs = d.GetElementsByTagName<Element>("p");
                // Length comes back as the number 2, while the Anchors indexer further down keeps
                // its answer "3" as a string.
                read.Enqueue(paragraphs.Length);
                read.Enqueue(paragraphs[1].Text);
                read.Enqueue(d.Body.FirstChild.NextSibling.NodeName);
                read.Enqueue(d.Body.ChildNodes[2].ParentNode.NodeName);
                // Parameters is filled by asking for document.URL and reading its query part, so a
                // URL ending in ?a=1&b=2 gives "2" for "b".
                read.Enqueue(d.Parameters["b"]);
                read.Enqueue(d.Domain);
                // An empty answer stays an empty string.
                read.Enqueue(d.Referrer);
                read.Enqueue(d.Cookie);
                read.Enqueue(d.Anchors["length"]);
                read.Enqueue(d.CreateElement<Element>("p").Id);
                // The style color "rgb(10, 20, 30)" is converted to a Color, while Clear stays the
                // string "both".
                read.Enqueue(d.Body.Style.Color);
                read.Enqueue(d.Body.Style.Clear);
            };
            using (Page page = new Page(document))
            {
                page.Send("E:Window.OnConnect");
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementById(\"p1\").innerHTML.toString());", page.Answer("one &amp; two"));
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementsByTagName(\"p\").length.toString());", page.Answer("2"));
                Assert.Equal("AppSocket.send(\"A:\"+document.getElementsByTagName(\"p\")[1].innerHTML.toString());", page.Answer("two"));
                Assert.Equal("AppSocket.send(\"A:\"+document.body.firstChild.nextSibling.nodeName.toString());", page.Answer("DIV"));
                Assert.Equal("AppSocket.send(\"A:\"+document.body.childNodes[2].parentNode.nodeName.toString());", page.Answer("BODY"));
                Assert.Equal("AppSocket.send(\"A:\"+document.URL.toString());", page.Answer("http://localhost/page?a=1&b=2"));
                Assert.Equal("AppSocket.send(\"A:\"+document.domain.toString());", page.Answer("localhost"));
                Assert.Equal("AppSocket.send(\"A:\"+document.referrer.toString());", page.Answer(""));
                Assert.Equal("AppSocket.send(\"A:\"+document.cookie.toString());", page.Answer("k=v"));
                Assert.Equal("AppSocket.send(\"A:\"+document.anchors.length.toString());", page.Answer("3"));
                Assert.Equal("$1=document.createElement(\"p\");", page.Receive());
                Assert.Equal("AppSocket.send(\"A:\"+$1.id.toString());", page.Answer(""));
                Assert.Equal("AppSocket.send(\"A:\"+document.body.style.color.toString());", page.Answer("rgb(10, 20, 30)"));
                Assert.Equal("AppSocket.send(\"A:\"+document.body.style.clear.toString());", page.Answer("both"));
                Page.Wait(() => read.Count == 13);
                Assert.Equal(new object[] { "one & two", 2, "two", "DIV", "BODY", "2", "localhost", "", "k=v", "3", "", Color.FromArgb(10, 20, 30), "both" }, read);
            }
        }

        [Fact]
        public void AsksTheUserOnceACallAndMovesThePage()
        {
            TestDocument document = new TestDocument();
            ConcurrentQueue<object> answers = new ConcurrentQueue<object>();
            document.Connect = d =>
            {
                // Confirm and Prompt each wrap their call in a function that sends "" for a null
                // result, so even a cancelled prompt sends an answer.
                answers.Enqueue(d.Window.Confirm());
                answers.Enqueue(d.Window.Prompt("Name?"));
                d.Window.Alert("Hi");
                d.Window.Location.Assign("other.htm");
            };
            using (Page page = new Page(document))
            {
                page.Send("E:Window.OnConnect");
                Assert.Equal("(function(v){AppSocket.send(\"A:\"+(null==v?\"\":v.toString()));})(window.confirm());", page.Answer("true"));
                // Answering "true" puts the bool true in the queue, and "Bob" the string.
                Assert.Equal("(function(v){AppSocket.send(\"A:\"+(null==v?\"\":v.toString()));})(window.prompt(\"Name?\"));", page.Answer("Bob"));
                // Alert and Location.Assign expect no answer and send plain calls.
                Assert.Equal("window.alert(\"Hi\");", page.Receive());
                Assert.Equal("window.location.assign(\"other.htm\");", page.Receive());
                // No Page.Wait is needed, because both answers are queued before Connect sends the
                // alert frame received above.
                Assert.Equal(new object[] { true, "Bob" }, answers);
            }
        }
    }
}
