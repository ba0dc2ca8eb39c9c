using System;
using System.Resources;
using Scot;

namespace Hello
{
    /// <summary>
    /// Serves the page in Pages.resx and its boot script; the browser's socket then gets an Index.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            WebSocketServer server = new WebSocketServer(port);
            server.WebDirectories.Add(new ResourseWebDirectory(new ResourceManager("Hello.Pages", typeof(Program).Assembly)));
            Console.WriteLine("Serving http://localhost:{0}/ - press Enter to stop.", port);
            Console.ReadLine();
            server.Close();
        }
    }
}
