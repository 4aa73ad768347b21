// Stand-in for Unity's engine (not rebuilt): WWW reading file:// URLs (and loopback http) synchronously.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        byte[] data;
        public string error { get; private set; }
        public bool isDone { get; private set; }

        /// <summary>
        /// Reads file URLs and loopback HTTP at once, so isDone is already true, and other hosts
        /// give an error; Unity downloads asynchronously.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                var u = new Uri(url);
                if (u.IsFile) data = File.ReadAllBytes(u.LocalPath);
                else if ((u.Scheme == "http" || u.Scheme == "https") && u.IsLoopback)
                    using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    {
                        var resp = client.GetAsync(u).GetAwaiter().GetResult();
                        if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        else data = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    }
                else error = "Cannot connect to destination host";
            }
            catch (Exception e) { error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + url : e.Message; data = null; }
            isDone = true;
        }

        public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                if (data != null) t.LoadImage(data);
                return t;
            }
        }
        public void Dispose() { }
    }
}
