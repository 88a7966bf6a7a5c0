// Stand-in for UnityEngine's WWW and WWWForm: real HTTP (System.Net) on a background thread, yieldable from coroutines until done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly string m_Url;
        private volatile bool m_IsDone;
        private volatile bool m_Disposed;
        private string m_Error;
        private byte[] m_Bytes = new byte[0];
        private HttpWebRequest m_Request;

        public WWW(string url)
            : this(url, null, null)
        {
        }

        public WWW(string url, WWWForm form)
            : this(url, form.data, form.headers)
        {
        }

        public WWW(string url, byte[] postData)
            : this(url, postData, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            Thread t = new Thread(() => Fetch(postData, headers));
            t.IsBackground = true;
            t.Name = "WWW " + url;
            t.Start();
        }

        public string url
        {
            get { return m_Url; }
        }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public override bool keepWaiting
        {
            get { return !m_IsDone; }
        }

        // null when the request succeeded, as in Unity.
        public string error
        {
            get { return m_IsDone ? m_Error : null; }
        }

        public byte[] bytes
        {
            // As with text, an unfinished request returns an empty array here, without the wait or
            // the error log that Unity's WWW gives.
            get { return m_IsDone ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get
            {
                if (!m_IsDone)
                {
                    return "";
                }
                // This always decodes as UTF-8, while Unity takes the encoding from the charset in
                // the response's Content-Type header and uses UTF-8 only when none is given.
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public void Dispose()
        {
            m_Disposed = true;
            HttpWebRequest r = m_Request;
            if (r != null && !m_IsDone)
            {
                try
                {
                    r.Abort();
                }
                catch (Exception)
                {
                }
            }
        }

        private void Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                Uri uri = new Uri(m_Url);
                if (uri.IsFile)
                {
                    m_Bytes = File.ReadAllBytes(uri.LocalPath);
                    return;
                }
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
                m_Request = req;
                // The request gives up after 30 seconds and reports the exception's message as the
                // error, whereas Unity's WWW sets no timeout.
                req.Timeout = 30000;
                req.ReadWriteTimeout = 30000;
                req.Method = postData != null ? "POST" : "GET";
                req.ServicePoint.Expect100Continue = false;
                if (uri.IsLoopback)
                {
                    req.Proxy = null;
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        SetHeader(req, h.Key, h.Value);
                    }
                }
                if (postData != null)
                {
                    if (string.IsNullOrEmpty(req.ContentType))
                    {
                        req.ContentType = "application/x-www-form-urlencoded";
                    }
                    req.ContentLength = postData.Length;
                    using (Stream s = req.GetRequestStream())
                    {
                        s.Write(postData, 0, postData.Length);
                    }
                }
                HttpWebResponse resp;
                try
                {
                    resp = (HttpWebResponse)req.GetResponse();
                }
                catch (WebException e)
                {
                    resp = e.Response as HttpWebResponse;
                    if (resp == null)
                    {
                        throw;
                    }
                }
                using (resp)
                {
                    using (Stream s = resp.GetResponseStream())
                    using (MemoryStream ms = new MemoryStream())
                    {
                        s.CopyTo(ms);
                        m_Bytes = ms.ToArray();
                    }
                    int code = (int)resp.StatusCode;
                    if (code >= 400)
                    {
                        m_Error = code + " " + resp.StatusDescription;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = m_Disposed ? "Aborted" : e.Message;
            }
            finally
            {
                m_IsDone = true;
            }
        }

        private static void SetHeader(HttpWebRequest req, string key, string value)
        {
            switch (key.ToLowerInvariant())
            {
                case "content-type":
                    req.ContentType = value;
                    break;
                case "user-agent":
                    req.UserAgent = value;
                    break;
                case "accept":
                    req.Accept = value;
                    break;
                case "content-length":
                case "host":
                case "connection":
                    break;
                default:
                    req.Headers[key] = value;
                    break;
            }
        }
    }

    public class WWWForm
    {
        private readonly List<string> m_Names = new List<string>();
        private readonly List<byte[]> m_Values = new List<byte[]>();

        public void AddField(string fieldName, string value)
        {
            AddField(fieldName, value, Encoding.UTF8);
        }

        public void AddField(string fieldName, string value, Encoding e)
        {
            m_Names.Add(fieldName);
            m_Values.Add(e.GetBytes(value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < m_Names.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(Encode(m_Names[i])).Append('=').Append(Encode(Encoding.UTF8.GetString(m_Values[i])));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }

        // Form URL encoding: unreserved characters kept, space as '+', the rest %XX of UTF-8.
        internal static string Encode(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s ?? ""))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
                {
                    sb.Append(c);
                }
                else if (c == ' ')
                {
                    sb.Append('+');
                }
                else
                {
                    sb.Append('%').Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }
    }
}
