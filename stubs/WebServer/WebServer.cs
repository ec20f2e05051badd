// Stand-in written for this project: a minimal local HTTP/1.1 server on TcpListener that
// stands in for the web hosts the game talks to (the promo-code JSON host, google.com for the
// internet check when reached through http_proxy, and the Google Forms feedback endpoint).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WebServerStub
{
    public class WebServer : IDisposable
    {
        readonly TcpListener listener;
        readonly Thread thread;
        readonly string promoCodesFile;
        readonly List<Dictionary<string, string>> posts = new List<Dictionary<string, string>>();
        volatile bool stopping;

        public int Port { get; private set; }

        // Called with one line per request ("GET /path", "Form post to PATH: k=v, ...").
        public event Action<string> Log;

        public WebServer(IPEndPoint endpoint, string promoCodesFile)
        {
            this.promoCodesFile = promoCodesFile;
            listener = new TcpListener(endpoint);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Name = "WebServer";
            thread.Start();
        }

        // Copy of the form posts received so far, each field url-decoded.
        public List<Dictionary<string, string>> Posts
        {
            get { lock (posts) return new List<Dictionary<string, string>>(posts); }
        }

        void AcceptLoop()
        {
            while (!stopping)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    if (stopping) return;
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(client));
            }
        }

        void Handle(TcpClient client)
        {
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    stream.ReadTimeout = 10000;
                    string requestLine = ReadLine(stream);
                    if (string.IsNullOrEmpty(requestLine)) return;
                    int contentLength = 0;
                    string line;
                    while (!string.IsNullOrEmpty(line = ReadLine(stream)))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                            int.TryParse(line.Substring(colon + 1).Trim(), out contentLength);
                    }
                    // Only Content-Length sizes the body here, so a chunked request body, which a
                    // full HTTP/1.1 host reads, comes through empty.
                    byte[] body = new byte[Math.Max(0, contentLength)];
                    int read = 0;
                    while (read < body.Length)
                    {
                        int n = stream.Read(body, read, body.Length - read);
                        if (n <= 0) break;
                        read += n;
                    }

                    string[] parts = requestLine.Split(' ');
                    string method = parts[0].ToUpperInvariant();
                    string path = parts.Length > 1 ? PathOf(parts[1]) : "/";
                    Respond(stream, method, path, Encoding.UTF8.GetString(body, 0, read));
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Respond(Stream stream, string method, string path, string body)
        {
            if (method != "POST") WriteLog(method + " " + path);
            if (method == "POST")
            {
                Dictionary<string, string> fields = ParseForm(body);
                List<string> pairs = new List<string>();
                foreach (KeyValuePair<string, string> kv in fields) pairs.Add(kv.Key + "=" + kv.Value);
                WriteLog("Form post to " + path + ": " + string.Join(", ", pairs));
                lock (posts) posts.Add(fields);
                Send(stream, 200, "OK", "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Thank you"));
            }
            else if (method == "GET" || method == "HEAD")
            {
                byte[] content;
                string type;
                if (path.EndsWith("/promoCodes.json", StringComparison.Ordinal))
                {
                    if (!File.Exists(promoCodesFile))
                    {
                        Send(stream, 404, "Not Found", "text/plain", Encoding.UTF8.GetBytes("Not found"));
                        return;
                    }
                    content = File.ReadAllBytes(promoCodesFile);
                    type = "application/json";
                }
                else
                {
                    // Every other GET or HEAD path answers 200 with a page naming that path,
                    // including paths google.com itself would answer with 404.
                    content = Encoding.UTF8.GetBytes("<html><body><p>Web stand-in: " + WebUtility.HtmlEncode(path) + "</p></body></html>");
                    type = "text/html; charset=utf-8";
                }
                Send(stream, 200, "OK", type, method == "HEAD" ? null : content, content.Length);
            }
            else
            {
                Send(stream, 405, "Method Not Allowed", "text/plain", Encoding.UTF8.GetBytes("Method not allowed"));
            }
        }

        static void Send(Stream stream, int status, string reason, string type, byte[] content)
        {
            Send(stream, status, reason, type, content, content.Length);
        }

        static void Send(Stream stream, int status, string reason, string type, byte[] content, int length)
        {
            // Every answer closes the connection, so each connection carries one request, whereas
            // real hosts keep HTTP/1.1 connections open.
            string head = "HTTP/1.1 " + status + " " + reason + "\r\n" +
                "Content-Type: " + type + "\r\n" +
                "Content-Length: " + length + "\r\n" +
                "Connection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            if (content != null) stream.Write(content, 0, content.Length);
            stream.Flush();
        }

        // Request target is either a path ("/a?b") or an absolute URI ("http://host/a?b").
        static string PathOf(string target)
        {
            string path = target;
            // A request sent through http_proxy carries the full address, and its host is dropped
            // here, so every host gets the same answers, whereas a real proxy forwards to the host
            // named.
            int scheme = path.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                int slash = path.IndexOf('/', scheme + 3);
                path = slash >= 0 ? path.Substring(slash) : "/";
            }
            int query = path.IndexOf('?');
            if (query >= 0) path = path.Substring(0, query);
            return path.Length == 0 ? "/" : path;
        }

        static Dictionary<string, string> ParseForm(string body)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string key = eq >= 0 ? pair.Substring(0, eq) : pair;
                string value = eq >= 0 ? pair.Substring(eq + 1) : "";
                fields[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
            }
            return fields;
        }

        static string ReadLine(Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0) return sb.Length == 0 ? null : sb.ToString();
                if (b == '\n') break;
                if (b != '\r') sb.Append((char)b);
                if (sb.Length > 65536) throw new IOException("Header line too long");
            }
            return sb.ToString();
        }

        void WriteLog(string line)
        {
            Action<string> handler = Log;
            if (handler != null) handler(line);
        }

        public void Dispose()
        {
            if (stopping) return;
            stopping = true;
            listener.Stop();
            if (Thread.CurrentThread != thread) thread.Join(2000);
        }
    }
}
