// Stand-in for the Unity engine: WWW, fetching http(s):// (with HttpClient) and file:// URLs for real
// on a background task; isDone, error, text, bytes, texture and assetBundle read the result.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Each instance starts its fetch on construction, and the getters read the fields that Fetch
    /// fills.
    /// </summary>
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        readonly string m_Url;
        readonly Task m_Task;
        volatile bool m_Done;
        byte[] m_Bytes;
        string m_Error;
        long m_Received;
        long m_Size = -1;
        Texture2D m_Texture;
        AssetBundle m_Bundle;

        public WWW(string url)
        {
            m_Url = url;
            m_Task = Task.Run(Fetch);
        }

        async Task Fetch()
        {
            try
            {
                Uri uri = new Uri(m_Url);
                if (uri.IsFile)
                {
                    string path = uri.LocalPath;
                    // The player's own StreamingAssets (what the build ships) are the folder
                    // StreamingAssets under Resources, when the data folder has no copy.
                    string shipped = path.StartsWith(Application.streamingAssetsPath + "/", StringComparison.Ordinal)
                        ? Path.Combine(Application.resourcesRoot, "StreamingAssets", path.Substring(Application.streamingAssetsPath.Length + 1)) : null;
                    if (!File.Exists(path) && shipped != null && File.Exists(shipped)) path = shipped;
                    if (!File.Exists(path)) m_Error = "Couldn't open file " + path;
                    else
                    {
                        m_Bytes = File.ReadAllBytes(path);
                        m_Size = m_Received = m_Bytes.Length;
                    }
                    return;
                }
                var request = new HttpRequestMessage(HttpMethod.Get, uri);
                using (HttpResponseMessage response = await s_Http.SendAsync(request).ConfigureAwait(false))
                {
                    m_Size = response.Content.Headers.ContentLength ?? -1;
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    m_Received = body.Length;
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    m_Bytes = body;
                }
            }
            catch (Exception e)
            {
                m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            finally
            {
                m_Done = true;
            }
        }

        public string url => m_Url;
        public bool isDone => m_Done;
        public float progress => m_Done ? 1f : (m_Size > 0 ? (float)m_Received / m_Size : 0f);
        public int bytesDownloaded => (int)m_Received;
        public int size => m_Done && m_Bytes != null ? m_Bytes.Length : 0;
        public string error => m_Done ? m_Error : null;

        void Wait()
        {
            if (!m_Done) m_Task.Wait();
        }

        public byte[] bytes
        {
            get { Wait(); return m_Bytes ?? new byte[0]; }
        }

        public string text
        {
            get
            {
                Wait();
                if (m_Bytes == null) return "";
                int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
            }
        }

        public Texture2D texture
        {
            get
            {
                Wait();
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    if (m_Bytes != null) m_Texture.LoadImage(m_Bytes);
                }
                return m_Texture;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            Wait();
            if (tex != null && m_Bytes != null) tex.LoadImage(m_Bytes);
        }

        // A bundle whose name is the last part of the URL (without query); see AssetBundle.
        public AssetBundle assetBundle
        {
            get
            {
                Wait();
                if (m_Error != null || m_Bytes == null) return null;
                if (m_Bundle == null)
                {
                    string path = new Uri(m_Url).AbsolutePath;
                    m_Bundle = new AssetBundle(Path.GetFileNameWithoutExtension(path), m_Bytes);
                }
                return m_Bundle;
            }
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which releases the request and aborts an
        /// unfinished download.
        /// </summary>
        public void Dispose()
        {
            // Nothing is held open once the fetch has finished.
        }

        /// <summary>
        /// Version and crc are ignored and nothing is cached here, unlike Unity, which keeps a
        /// versioned cache.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) => new WWW(url);

        // Form encoding as Unity does it: space as '+', other reserved bytes as lower-case %xx.
        public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);

        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
                    sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
