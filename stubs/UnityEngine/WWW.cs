// Stand-in for UnityEngine.WWW, WWWForm and Caching (Unity engine): real HTTP for http(s):// (POST with the form's
// fields, url-encoded, or multipart when binary data is added), a file read for file://.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        internal readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            files.Add(Tuple.Create(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }
        internal HttpContent Content()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            MultipartFormDataContent m = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in fields) m.Add(new StringContent(f.Value), f.Key);
            foreach (Tuple<string, byte[], string, string> f in files)
            {
                ByteArrayContent b = new ByteArrayContent(f.Item2);
                b.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.Item4);
                m.Add(b, f.Item1, f.Item3);
            }
            return m;
        }
    }

    public sealed class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        byte[] result = new byte[0];
        string err;

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (url.StartsWith("file://"))
            {
                try { result = File.ReadAllBytes(new Uri(url).LocalPath); }
                catch (Exception e) { err = e.Message; }
                task = Task.CompletedTask;
            }
            else task = Fetch(url, form == null ? null : form.Content());
        }
        public WWW(string url, byte[] postData) { this.url = url; task = Fetch(url, postData == null ? null : new ByteArrayContent(postData)); }

        async Task Fetch(string address, HttpContent body)
        {
            try
            {
                using (HttpResponseMessage r = body == null ? await http.GetAsync(address) : await http.PostAsync(address, body))
                {
                    result = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
            }
            catch (Exception e) { err = e.InnerException != null ? e.InnerException.Message : e.Message; }
        }

        /// <summary>
        /// The version is ignored and nothing is cached here: each call downloads again. Unity's
        /// version keeps asset bundles in its cache by version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public string url { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? err : null; } }
        public byte[] bytes { get { return isDone ? result : new byte[0]; } }
        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
        /// <summary>
        /// Nothing is cached in this stub, so this deletes nothing and returns a fixed true.
        /// Unity's CleanCache removes its cached files.
        /// </summary>
        public static bool CleanCache() { return true; }
    }
}
