// Stand-in for UnityEngine: WWW and WWWForm. Local files are read; http(s) is fetched in the background.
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
        private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        private readonly List<Tuple<string, byte[], string, string>> m_Files = new List<Tuple<string, byte[], string, string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { m_Files.Add(Tuple.Create(fieldName, contents, fileName, mimeType)); }

        internal HttpContent ToContent()
        {
            if (m_Files.Count == 0) return new FormUrlEncodedContent(m_Fields);
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in m_Fields) content.Add(new StringContent(f.Value), f.Key);
            foreach (Tuple<string, byte[], string, string> f in m_Files)
            {
                ByteArrayContent b = new ByteArrayContent(f.Item2);
                b.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.Item4);
                content.Add(b, f.Item1, f.Item3);
            }
            return content;
        }
    }

    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private readonly Task<byte[]> m_Task;
        private byte[] m_Bytes;
        private string m_Error;
        private bool m_Disposed;
        private Texture2D m_Texture;

        public string url { get; private set; }
        public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;

        public WWW(string url) : this(url, (HttpContent)null) { }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.ToContent()) { }

        private WWW(string url, HttpContent post)
        {
            this.url = url;
            string local = LocalPath(url);
            if (local != null)
            {
                try { m_Bytes = File.ReadAllBytes(local); }
                catch (Exception e) { m_Error = e.Message; }
                return;
            }
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) { m_Error = "Malformed URL"; return; }
            m_Task = Fetch(uri, post);
        }

        private static string LocalPath(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return Uri.UnescapeDataString(url.Substring(7));
            if (url.StartsWith("jar:", StringComparison.OrdinalIgnoreCase)) return null;
            return url.Contains("://") ? null : url;
        }

        private static async Task<byte[]> Fetch(Uri uri, HttpContent post)
        {
            HttpResponseMessage r = post == null ? await s_Http.GetAsync(uri).ConfigureAwait(false) : await s_Http.PostAsync(uri, post).ConfigureAwait(false);
            if (!r.IsSuccessStatusCode) throw new HttpRequestException(((int)r.StatusCode) + " " + r.ReasonPhrase);
            return await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
        }

        private void Settle()
        {
            if (m_Task == null || !m_Task.IsCompleted || m_Bytes != null || m_Error != null) return;
            if (m_Task.IsFaulted) m_Error = m_Task.Exception.GetBaseException().Message;
            else if (m_Task.IsCanceled) m_Error = "Request timed out";
            else m_Bytes = m_Task.Result;
        }

        public bool isDone
        {
            get { Settle(); return m_Task == null || m_Task.IsCompleted; }
        }

        /// <summary>
        /// Only 0 or 1 here; Unity reports fractional progress during a download.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }

        public string error
        {
            get { Settle(); return m_Disposed ? null : m_Error; }
        }

        public byte[] bytes
        {
            get { Settle(); return m_Bytes ?? new byte[0]; }
        }

        public int size { get { return bytes.Length; } }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public Texture2D texture
        {
            get
            {
                if ((object)m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    m_Texture.LoadImage(bytes);
                }
                return m_Texture;
            }
        }

        public AudioClip GetAudioClip(bool threeD, bool stream) { return AudioClip.FromFile(Path.GetFileNameWithoutExtension(url), bytes); }

        public AssetBundle assetBundle
        {
            get
            {
                // The bundle is empty, only named after the URL; Unity loads it from the
                // downloaded bytes.
                if (!isDone || error != null) return null;
                AssetBundle b = new AssetBundle();
                b.name = Path.GetFileNameWithoutExtension(url);
                return b;
            }
        }

        /// <summary>
        /// The version is ignored and nothing is cached, unlike Unity.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public void Dispose()
        {
            m_Disposed = true;
            m_Bytes = null;
        }
    }
}
