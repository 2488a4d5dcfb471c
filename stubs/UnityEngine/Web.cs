// Stand-in for Unity 5's WWW and WWWForm (UnityEngine): real HTTP with HttpClient. The request completes inside the
// constructor (timeout about 3 s), so frames never wait and runs repeat. WWW_HOSTS (host=http://127.0.0.1:port, comma
// separated) rewrites a URL's scheme, host and port before sending.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
    }

    public sealed class WWW : IDisposable
    {
        /// <summary>
        /// Unity's WWW offers no timeout setting; here a connection or whole request over 3 seconds
        /// fails, and Describe reports it as "Request timeout".
        /// </summary>
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false, ConnectTimeout = TimeSpan.FromSeconds(3) })
        {
            Timeout = TimeSpan.FromSeconds(3)
        };

        public bool isDone { get; private set; }
        public string error { get; private set; }
        public string text { get; private set; }
        public int bytesDownloaded { get; private set; }

        public WWW(string url) : this(url, null) { }

        // With a form the request is a POST of its fields as application/x-www-form-urlencoded; without, a GET.
        public WWW(string url, WWWForm form)
        {
            text = "";
            try
            {
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Rewrite(new Uri(url)));
                if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                using (request)
                using (HttpResponseMessage response = client.Send(request))
                {
                    var body = new MemoryStream();
                    using (Stream s = response.Content.ReadAsStream()) s.CopyTo(body);
                    byte[] bytes = body.ToArray();
                    bytesDownloaded = bytes.Length;
                    text = Decode(bytes, response.Content.Headers.ContentType?.CharSet);
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + (response.ReasonPhrase ?? response.StatusCode.ToString());
                }
            }
            catch (Exception e)
            {
                error = Describe(e);
            }
            isDone = true;
        }

        // The request has already completed in the constructor, so there is nothing left to release.
        public void Dispose() { }

        static Uri Rewrite(Uri uri)
        {
            string setting = Environment.GetEnvironmentVariable("WWW_HOSTS");
            if (string.IsNullOrEmpty(setting)) return uri;
            foreach (string entry in setting.Split(','))
            {
                int eq = entry.IndexOf('=');
                if (eq <= 0) continue;
                string host = entry.Substring(0, eq).Trim();
                if (!host.Equals(uri.Authority, StringComparison.OrdinalIgnoreCase) && !host.Equals(uri.Host, StringComparison.OrdinalIgnoreCase))
                    continue;
                var target = new Uri(entry.Substring(eq + 1).Trim());
                return new UriBuilder(uri) { Scheme = target.Scheme, Host = target.Host, Port = target.Port }.Uri;
            }
            return uri;
        }

        static string Decode(byte[] bytes, string charset)
        {
            Encoding enc = Encoding.UTF8;
            if (!string.IsNullOrEmpty(charset))
                try { enc = Encoding.GetEncoding(charset.Trim('"')); } catch (ArgumentException) { }
            string s = enc.GetString(bytes);
            return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
        }

        // Unity-like messages for the usual network failures.
        static string Describe(Exception e)
        {
            if (e is OperationCanceledException) return "Request timeout";
            for (Exception x = e; x != null; x = x.InnerException)
            {
                if (x is TimeoutException) return "Request timeout";
                var se = x as SocketException;
                if (se == null) continue;
                if (se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.TryAgain || se.SocketErrorCode == SocketError.NoData)
                    return "Cannot resolve destination host";
                if (se.SocketErrorCode == SocketError.ConnectionRefused) return "Cannot connect to destination host";
            }
            return e.Message;
        }
    }
}
