/*
 * Drives a TestDocument through a Page that plays the browser. Each test sends
 * "E:Window.OnConnect" to start the document, reads the scripts it sends, and replies with frames
 * the way the page would. Event frames take the form "E:<id>.<event>:<fields>", where the id is
 * read from the handler script the page received, while "F:" and "X:" frames carry JavaScript and
 * browser errors. Handlers run on the document's thread, so their results go into concurrent
 * queues or counters that Page.Wait polls.
 */
using System;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using Scot;
using Xunit;

namespace Scot.Tests
{
    public class EventTests
    {
        /// <summary>The event id in a handler script the page got.</summary>
        internal static string EventId(string script, string name)
        {
            // The id is the uppercase hex between "E:" and the event name inside the quoted call
            // in the handler script, so 'E:1F.onclick:' gives "1F"; if nothing matches, the assert
            // shows the whole script.
            Match id = Regex.Match(script, "'E:([0-9A-F]+)\\." + name + ":'");
            Assert.True(id.Success, script);
            return id.Groups[1].Value;
        }

        [Fact]
        public void AClickArrivesWithItsMouseFields()
        {
            TestDocument document = new TestDocument();
            ConcurrentQueue<JsInputEventArgs> clicks = new ConcurrentQueue<JsInputEventArgs>();
            document.Connect = d => d.CreateElement<InputButton>().OnClick += (sender, e) => clicks.Enqueue(e);
            using (Page page = new Page(document))
            {
                page.Send("E:Window.OnConnect");
                Assert.Equal("$1=document.createElement(\"Input\");", page.Receive());
                Assert.Equal("$1.type=\"button\"", page.Receive());
                // After the button's creation and type frames, the third frame is the onclick
                // handler script that carries the event id.
                string script = page.Receive();
                Assert.StartsWith("$1.onclick=Function('event',\"ScotSn('E:", script);
                // The nine fields, split by ">>", are in the order the assert below reads them:
                // altKey, button, clientX, clientY, ctrlKey, metaKey, screenX, screenY, shiftKey;
                // negative and boolean values come through unchanged.
                page.Send("E:" + EventId(script, "onclick") + ".onclick:false>>2>>12>>-4>>true>>false>>100>>200>>true");
                Page.Wait(() => clicks.Count == 1);
                JsInputEventArgs click; Assert.True(clicks.TryPeek(out click));
                Assert.Equal(new object[] { false, 2, 12, -4, true, false, 100, 200, true },
                    new object[] { click.AltKey, click.Button, click.ClientX, click.ClientY, click.CtrlKey, click.MetaKey, click.ScreenX, click.ScreenY, click.ShiftKey });
            }
        }

        [Fact]
        public void AKeyEventAsksOnlyWhatAKeyboardEventHas()
        {
            TestDocument document = new TestDocument();
            ConcurrentQueue<JsInputEventArgs> keys = new ConcurrentQueue<JsInputEventArgs>();
            document.Connect = d => d.CreateElement<InputText>().OnKeyUp += (sender, e) => keys.Enqueue(e);
            using (Page page = new Page(document))
            {
                page.Send("E:Window.OnConnect");
                page.Receive();
                page.Receive();
                string script = page.Receive();
                // Every "event.x.toString()" in the keyup handler must be one of the four modifier
                // keys, so the script asks for nothing a keyboard event lacks.
                foreach (Match field in Regex.Matches(script, "event\\.(\\w+)\\.toString\\(\\)"))
                    Assert.Contains(field.Groups[1].Value, new[] { "altKey", "ctrlKey", "metaKey", "shiftKey" });
                // The reply still carries all nine fields, with zeros for the mouse ones; only the
                // last one, shiftKey, is checked.
                page.Send("E:" + EventId(script, "onkeyup") + ".onkeyup:false>>0>>0>>0>>false>>false>>0>>0>>true");
                Page.Wait(() => keys.Count == 1);
                JsInputEventArgs key; Assert.True(keys.TryPeek(out key) && key.ShiftKey);
            }
        }

        [Fact]
        public void WindowEventsReachTheDocument()
        {
            TestDocument document = new TestDocument();
            int resized = 0, unloaded = 0;
            // These handlers are added before connecting, and the page then receives the
            // window.onresize and window.onunload handler scripts in that order.
            document.OnResize += (sender, e) => resized++;
            document.OnUnload += (sender, e) => unloaded++;
            using (Page page = new Page(document))
            {
                page.Send("E:Window.OnConnect");
                string resize = page.Receive();
                Assert.StartsWith("window.onresize=Function(\"ScotSn('E:", resize);
                string unload = page.Receive();
                Assert.StartsWith("window.onunload=Function(\"ScotSn('E:", unload);
                page.Send("E:" + EventId(resize, "onresize") + ".onresize:");
                Page.Wait(() => resized == 1);
                page.Send("E:" + EventId(unload, "onunload") + ".onunload:");
                Page.Wait(() => unloaded == 1);
                // The count is still 1 after the unload frame, so unload did not raise OnResize.
                Assert.Equal(1, resized);
            }
        }

        [Fact]
        public void ATimerElapses()
        {
            TestDocument document = new TestDocument();
            int elapsed = 0;
            document.Connect = d =>
            {
                Scot.Timer timer = new Scot.Timer();
                timer.Document = d;
                timer.Interval = TimeSpan.FromMilliseconds(20);
                // With a 20 ms interval, the second elapse turns the timer off, so elapsed stops
                // at 2; Page.Wait allows about five seconds for this.
                timer.Elapsed += (sender, e) => { if (++elapsed == 2) timer.Enabled = false; };
                timer.Enabled = true;
            };
            using (Page page = new Page(document))
            {
                page.Send("E:Window.OnConnect");
                Page.Wait(() => elapsed == 2);
            }
        }

        [Fact]
        public void ErrorsReachOnErrorAndTheSessionGoesOn()
        {
            TestDocument document = new TestDocument();
            ConcurrentQueue<string> errors = new ConcurrentQueue<string>();
            int clicks = 0;
            // Setting Handled keeps window.alert out of the frames below, unlike the next test,
            // which has no handler.
            document.OnError += (sender, e) => { errors.Enqueue(e.Message); e.Handled = true; };
            document.Connect = d =>
            {
                d.Exception("misuse");
                // With no tag name, this sends createElement(null) and reports "CreateElement.
                // Can't create abstract element." to OnError, yet Connect goes on to create the
                // button.
                d.CreateElement<Element>();
                d.CreateElement<InputButton>().OnClick += (sender, e) => { if (++clicks == 1) throw new InvalidOperationException("boom"); };
            };
            using (Page page = new Page(document))
            {
                page.Send("E:Window.OnConnect");
                Assert.Equal("$1=document.createElement(null);", page.Receive());
                page.Receive();
                page.Receive();
                Assert.StartsWith("document.onerror=", page.Receive());
                // The fifth frame, after document.onerror is set, is the button's onclick handler
                // script.
                string id = EventId(page.Receive(), "onclick");
                page.Send("E:" + id + ".onclick:false>>0>>1>>1>>false>>false>>1>>1>>false");
                page.Send("F:x is not defined");
                page.Send("X:Uncaught TypeError");
                page.Send("E:" + id + ".onclick:false>>0>>1>>1>>false>>false>>1>>1>>false");
                // The second click is sent after the F: and X: frames, so once it is counted the
                // test takes those errors as already queued, relying on frames being handled in
                // arrival order; the first click's "boom" did not end the session.
                Page.Wait(() => clicks == 2);
                Assert.Equal(new[] { "misuse", "CreateElement. Can't create abstract element.", "boom", "x is not defined", "Uncaught TypeError" }, errors);
            }
        }

        [Fact]
        public void WithoutAHandlerErrorsAreAlerted()
        {
            TestDocument document = new TestDocument();
            document.Connect = d => d.Exception("misuse");
            using (Page page = new Page(document))
            {
                page.Send("E:Window.OnConnect");
                // Without an OnError handler, each error becomes an alert prefixed by its source:
                // server errors, JavaScript for F: frames and browser for X: frames.
                Assert.Equal("window.alert(\"Server error:misuse\");", page.Receive());
                page.Send("F:x is not defined");
                Assert.Equal("window.alert(\"JavaScript error:x is not defined\");", page.Receive());
                page.Send("X:Uncaught TypeError");
                Assert.Equal("window.alert(\"Browser error:Uncaught TypeError\");", page.Receive());

                // A second OnConnect runs the new Connect, which asks the page for the title; that
                // query frame is received but never answered.
                document.Connect = d => { string title = d.Title; };
                page.Send("E:Window.OnConnect");
                page.Receive();
                // A script error that arrives while the title query still waits for its answer is
                // expected to produce this alert.
                page.Send("F:document is not defined");
                Assert.Equal("window.alert(\"Javascrript error:document is not defined\");", page.Receive());
            }
        }
    }
}
