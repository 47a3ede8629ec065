// Stand-in for Unity's WWW: a real HTTP GET, done when the constructor returns. WWW_HOSTS ("name=host:port,...")
// points a host name at another address, such as a server on this machine.
using System;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW : YieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly byte[] bytes = new byte[0];
        public string error { get; }
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        public bool isDone => true;

        public WWW(string url)
        {
            var uri = new UriBuilder(url);
            file = uri.Path.Split('/').Last();
            var mapped = (Environment.GetEnvironmentVariable("WWW_HOSTS") ?? "").Split(',')
                .Select(m => m.Split('=')).FirstOrDefault(m => m.Length == 2 && m[0] == uri.Host);
            if (mapped != null) { var hostPort = new UriBuilder("http://" + mapped[1]); uri.Host = hostPort.Host; uri.Port = hostPort.Port; }
            try
            {
                var response = client.GetAsync(uri.Uri).GetAwaiter().GetResult();
                if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                else error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
        }

        readonly string file;

        /// <summary>Sizes the texture from the PNG header and names it after the file; the pixels are not decoded.</summary>
        public void LoadImageIntoTexture(Texture2D tex)
        {
            tex.name = file;
            if (bytes.Length < 24) return;
            tex.width = bytes.Skip(16).Take(4).Aggregate(0, (v, b) => v << 8 | b);
            tex.height = bytes.Skip(20).Take(4).Aggregate(0, (v, b) => v << 8 | b);
        }

        public static string EscapeURL(string s) => System.Web.HttpUtility.UrlEncode(s);
    }
}
