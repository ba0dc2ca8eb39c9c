/*
 * Checks over HTTP that a WebSocketServer serves named entries from a file-based resource set. A
 * helper writes a throwaway resources file holding one HTML string and one bitmap. It then starts
 * a server on a free port with that set as its web directory and hands back the base address. One
 * test expects the page, the image as PNG and a generated JavaScript boot script, each with its
 * content type; the other expects 404 for names the set does not hold.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Resources;
using System.Text;
using Scot;
using Xunit;

namespace Scot.Tests
{
    public class ServingTests
    {
        private static WebSocketServer Serve(out string address)
        {
            // A fresh folder per call keeps repeated or parallel runs from sharing one resources
            // file.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The writer must be disposed before the resource manager opens the file, since the
            // entries are written out when it closes.
            using (ResourceWriter writer = new ResourceWriter(Path.Combine(folder, "Pages.resources")))
            {
                writer.AddResource("index", "<html><body>Hi</body></html>");
                writer.AddResource("logo", new Bitmap(3, 2));
            }
            int port = Page.FreePort();
            WebSocketServer server = new WebSocketServer(port);
            // CreateFileBasedResourceManager looks for Pages.resources in the folder, the same
            // name the writer used above.
            server.WebDirectories.Add(new ResourseWebDirectory(ResourceManager.CreateFileBasedResourceManager("Pages", folder, null)));
            address = "http://127.0.0.1:" + port + "/";
            return server;
        }

        [Fact]
        public void ServesPagesImagesAndTheBootScript()
        {
            string address;
            Serve(out address);
            using (WebClient client = new WebClient())
            {
                Assert.Equal("<html><body>Hi</body></html>", client.DownloadString(address));
                Assert.Equal("text/html", client.ResponseHeaders["Content-Type"]);
                // The same page is asked for under an upper-case name with an .htm extension, so
                // the lookup is expected to ignore both case and the extension.
                Assert.Equal("<html><body>Hi</body></html>", client.DownloadString(address + "INDEX.htm"));

                using (Bitmap logo = new Bitmap(new MemoryStream(client.DownloadData(address + "logo.png"))))
                {
                    Assert.Equal("image/png", client.ResponseHeaders["Content-Type"]);
                    Assert.Equal(ImageFormat.Png, logo.RawFormat);
                    Assert.Equal(new Size(3, 2), logo.Size);
                }

                string boot = client.DownloadString(address + "app/x.cs");
                Assert.Equal("application/javascript", client.ResponseHeaders["Content-Type"]);
                // The pattern allows one or more slashes before app/x and checks that the socket
                // points back at the same host and port.
                Assert.Matches("new WebSocket\\('ws://127\\.0\\.0\\.1:" + new Uri(address).Port + "/+app/x'\\)", boot);
                Assert.Contains("AppSocket.send('E:Window.OnConnect')", boot);
            }
        }

        [Fact]
        public void AnswersNotFoundForAnUnknownName()
        {
            string address;
            Serve(out address);
            // app/index.htm is expected to fail even though index exists, and x.css names no entry
            // at all.
            foreach (string name in new[] { "missing.htm", "missing.png", "app/index.htm", "x.css" })
            {
                // WebClient throws WebException for an error status, and its Response carries the
                // status code.
                WebException e = Assert.Throws<WebException>(() => new WebClient().DownloadString(address + name));
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)e.Response).StatusCode);
            }
        }
    }
}
