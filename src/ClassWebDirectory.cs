/*
 * Answers requests whose extension is in a configured list with a generated JavaScript bootstrap
 * instead of a file. Read wraps a WebSocket creation aimed back at the requesting host and page
 * name in try/catch, then appends the socket handlers; Contains decides which requests reach Read.
 */
using System;
using System.Text;

namespace Scot {
  internal class ClassWebDirectory : WebDirectory {
    private string fExtensions;
    private static string BootAddress =  "window.AppSocket = new WebSocket('ws://{0}/{1}');";
    private static string Bootfail = "} catch(e) {document.write('<h1 style=\"color:Red;text-align:center;background-color:Yellow\">SCOT runs on HTML5. Upgrade your browser!</h1>');}";

    /// <summary>
    /// Handlers report the connection with E:, run every received message as script and send back
    /// its error with F:, and forward page errors with X:.
    /// </summary>
    private static string BootStrap =
         "AppSocket.onopen = function () {AppSocket.send('E:Window.OnConnect')}\r\n"+
         "AppSocket.onerror = function (msg) {alert('Connection Error:'+msg.data);}\r\n"+
         "AppSocket.onmessage = function (msg) { try{eval(msg.data);}catch(e){ AppSocket.send('F:'+e.message);} }\r\n" +
         "AppSocket.onclose = function () { alert('Connection closed'); }\r\n" +
         "onerror = function (msg) { AppSocket.send('X:'+msg); }\r\n" +
         "var ScotEmpty=function(){};var ScotSn=function(dta){AppSocket.send(dta);return ScotEmpty;}\r\n";

    public ClassWebDirectory(string extensions)
      : base() {
      // The trailing semicolon lets Contains match whole entries, so "js;" does not match in
      // "json;", nor "s;" in "js;".
      Extensions = extensions + ';';
    }

    public string Extensions {
      get { return fExtensions; }
      set { fExtensions = value;}
    }

    /// <summary>
    /// Prepending ';' lets the first entry match too: with "js;css;" an extension of "JS" finds
    /// ";JS;" ignoring case. An empty extension never matches.
    /// </summary>
    public override bool Contains(HttpRequest request) {
      return (request.Extension.Length > 0) &&
            ((';' + Extensions).IndexOf(';' + request.Extension + ';', StringComparison.InvariantCultureIgnoreCase) >= 0);
    }

    public override bool Read(HttpRequest request, WebResponce responce) {
      string name =  request.Path + (request.Path.Length > 0 ? '/' + request.Name : request.Name);

      // Bootfail starts with the brace that ends the try block, so its catch writes a warning when
      // WebSocket creation fails.
      responce.Data = Encoding.UTF8.GetBytes("try{" + string.Format(BootAddress, ToScriptLiteral(request.Host), ToScriptLiteral(name)) + Bootfail + BootStrap);
      responce.ContentType = "application/javascript";
      return true;
    }

    private static string ToScriptLiteral(string value) {
      StringBuilder result = new StringBuilder();
      foreach (char c in value ?? String.Empty) {
        if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') ||
            c == '.' || c == '/' || c == ':' || c == '-' || c == '_')
          result.Append(c);
        else
          result.Append("\\u").Append(((int)c).ToString("x4"));
      }
      return result.ToString();
    }
  }
}
