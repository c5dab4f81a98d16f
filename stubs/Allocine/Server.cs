// Stand-in for the online film database (not the database itself): an HTTP server on this machine
// that answers what SMC Video's searches ask, from the catalogue it ships (catalogue.xml). The
// searches reach it as their proxy, so it takes any Host. Start: mono AllocineServer.exe [port]
// (8080 by default), then point MediaPortal.xml's smc/proxy entry at 127.0.0.1:port.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace AllocineStandIn
{
    public class Server : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly XElement _catalogue;
        private readonly byte[] _poster;
        private volatile bool _stopped;

        public Server(int port)
        {
            _catalogue = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.xml"));
            // Every poster address that names a catalogue code gets this same blank white 300×400
            // PNG, unlike the film database, which serves each film's own poster.
            using (var image = new Bitmap(300, 400))
            using (var png = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(image))
                    graphics.Clear(Color.White);
                image.Save(png, ImageFormat.Png);
                _poster = png.ToArray();
            }
            _listener.Prefixes.Add("http://*:" + port + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            using (new Server(port))
            {
                Console.WriteLine("Film database stand-in on port " + port);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            _stopped = true;
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (_stopped)
                {
                    return;
                }
                try
                {
                    Reply(context);
                }
                catch (Exception failure) when (failure is HttpListenerException || failure is ObjectDisposedException)
                {
                    // The client went away before the answer was sent.
                }
            }
        }

        private void Reply(HttpListenerContext context)
        {
            using (HttpListenerResponse response = context.Response)
            {
                byte[] body = Answer(context.Request, out string contentType);
                if (body == null)
                {
                    response.StatusCode = 404;
                    return;
                }
                response.ContentType = contentType;
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
        }

        /// <summary>The body of the answer, or null for an address that holds nothing.</summary>
        private byte[] Answer(HttpListenerRequest request, out string contentType)
        {
            contentType = "text/xml; charset=utf-8";
            string path = request.Url.AbsolutePath;
            if (path == "/xml/search")
            {
                string[] words = Regex.Split(request.QueryString["q"] ?? "", @"\W+").Where(word => word != "").ToArray();
                var feed = new XElement("feed", _catalogue.Elements()
                    .Where(entry => words.All(word => Titles(entry).Any(title => title.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)))
                    .Select(entry => new XElement(entry.Name, new XAttribute("code", (string)entry.Attribute("code")),
                        new XElement("originalTitle", (string)entry.Attribute("originalTitle")),
                        new XElement("title", (string)entry.Attribute("title")),
                        new XElement(entry.Name == "movie" ? "productionYear" : "yearStart", (string)entry.Attribute("year") ?? (string)entry.Attribute("yearStart")),
                        new XElement("poster", new XAttribute("href", "http://" + request.LocalEndPoint + "/poster/" + (string)entry.Attribute("code") + ".png")))));
                return Encoding.UTF8.GetBytes(feed.ToString());
            }
            if (path == "/xml/movie")
            {
                XElement movie = _catalogue.Elements("movie").FirstOrDefault(entry => (string)entry.Attribute("code") == request.QueryString["code"]);
                // A film's page here carries only its code and synopsis, while the film database's
                // page carries more.
                return movie == null ? null : Encoding.UTF8.GetBytes(new XElement("movie", movie.Attribute("code"), movie.Element("synopsis")).ToString());
            }
            contentType = "image/png";
            Match poster = Regex.Match(path, @"^/poster/(\d+)\.png$");
            return poster.Success && _catalogue.Elements().Any(entry => (string)entry.Attribute("code") == poster.Groups[1].Value) ? _poster : null;
        }

        private static string[] Titles(XElement entry)
        {
            return new[] { (string)entry.Attribute("title"), (string)entry.Attribute("originalTitle") };
        }
    }
}
