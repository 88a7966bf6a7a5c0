// Stand-in for the game's login HTTP server: a small HTTP/1.1 listener on 127.0.0.1 reading form posts (no keep-alive, one request per connection).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIn.Server
{
    public class HttpRequest
    {
        public string Method;
        public string Path;
        public readonly Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Query and urlencoded body fields together; a missing field reads as "". A field sent twice
        // keeps its first value (the client's /login form names "device" twice: GameModule.OnLogin_2
        // signs the first, GameUtil.AddSystemInfo adds the device id under the same name).
        public readonly Dictionary<string, string> Form = new Dictionary<string, string>();

        public string Field(string name)
        {
            string v;
            return Form.TryGetValue(name, out v) ? v : "";
        }
    }

    public class HttpResponse
    {
        public int Status = 200;
        public string ContentType = "application/octet-stream";
        public byte[] Body = new byte[0];
    }

    public class HttpFront
    {
        private readonly Func<HttpRequest, HttpResponse> _handle;
        private readonly Action<string> _log;
        private TcpListener _listener;

        public HttpFront(Func<HttpRequest, HttpResponse> handle, Action<string> log)
        {
            _handle = handle;
            _log = log;
        }

        public int Port { get; private set; }

        public void Start(int port)
        {
            _listener = Loopback.Listen(port, "http", tcp => ThreadPool.QueueUserWorkItem(_ => Serve(tcp)));
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            if (_listener != null)
            {
                _listener.Stop();
                _listener = null;
            }
        }

        private void Serve(TcpClient tcp)
        {
            using (tcp)
            {
                try
                {
                    tcp.ReceiveTimeout = 10000;
                    NetworkStream s = tcp.GetStream();
                    HttpRequest req = Read(new BufferedStream(s));
                    if (req == null)
                    {
                        return;
                    }
                    HttpResponse resp;
                    try
                    {
                        resp = _handle(req);
                    }
                    catch (Exception e)
                    {
                        _log("http " + req.Path + " failed: " + e.Message);
                        resp = new HttpResponse { Status = 500, ContentType = "text/plain", Body = Encoding.UTF8.GetBytes(e.Message) };
                    }
                    string head = "HTTP/1.1 " + resp.Status + " " + Reason(resp.Status) + "\r\n"
                        + "Content-Type: " + resp.ContentType + "\r\n"
                        + "Content-Length: " + resp.Body.Length + "\r\n"
                        + "Connection: close\r\n\r\n";
                    byte[] hb = Encoding.ASCII.GetBytes(head);
                    s.Write(hb, 0, hb.Length);
                    s.Write(resp.Body, 0, resp.Body.Length);
                    s.Flush();
                }
                catch (Exception e)
                {
                    _log("http connection dropped: " + e.Message);
                }
            }
        }

        private static string Reason(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 400: return "Bad Request";
                case 404: return "Not Found";
                default: return "Error";
            }
        }

        private static HttpRequest Read(Stream s)
        {
            // Head: bytes up to the blank line.
            MemoryStream head = new MemoryStream();
            while (!EndsWithBlankLine(head))
            {
                int b = s.ReadByte();
                if (b < 0 || head.Length > 65536)
                {
                    return null;
                }
                head.WriteByte((byte)b);
            }
            string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            string[] first = lines[0].Split(' ');
            if (first.Length < 2)
            {
                return null;
            }
            HttpRequest req = new HttpRequest();
            req.Method = first[0];
            string target = first[1];
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0)
                {
                    req.Headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
                }
            }
            int q = target.IndexOf('?');
            req.Path = q < 0 ? target : target.Substring(0, q);
            if (q >= 0)
            {
                ParseUrlEncoded(target.Substring(q + 1), req.Form);
            }

            string lenText;
            int len;
            if (req.Headers.TryGetValue("Content-Length", out lenText) && int.TryParse(lenText, out len) && len > 0)
            {
                byte[] body = new byte[len];
                int got = 0;
                while (got < len)
                {
                    int n = s.Read(body, got, len - got);
                    if (n <= 0)
                    {
                        return null;
                    }
                    got += n;
                }
                string type;
                req.Headers.TryGetValue("Content-Type", out type);
                if (type == null || type.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                {
                    ParseUrlEncoded(Encoding.UTF8.GetString(body), req.Form);
                }
            }
            return req;
        }

        private static bool EndsWithBlankLine(MemoryStream head)
        {
            byte[] b = head.GetBuffer();
            long n = head.Length;
            return (n >= 4 && b[n - 4] == '\r' && b[n - 3] == '\n' && b[n - 2] == '\r' && b[n - 1] == '\n')
                || (n >= 2 && b[n - 2] == '\n' && b[n - 1] == '\n');
        }

        private static void ParseUrlEncoded(string text, Dictionary<string, string> into)
        {
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                name = Unescape(name);
                if (!into.ContainsKey(name))
                {
                    into[name] = Unescape(value);
                }
            }
        }

        private static string Unescape(string s)
        {
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }
    }
}
