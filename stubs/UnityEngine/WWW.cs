// Stand-in for Unity's WWW: a real fetch (http, https, file) that a coroutine waits on; it is seen done in a later frame.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        readonly Task<(byte[] bytes, string error)> fetch;
        readonly int startFrame;

        public string url { get; }

        public WWW(string url)
        {
            this.url = url;
            startFrame = Time.frameCount;
            fetch = Fetch(url);
        }

        static async Task<(byte[], string)> Fetch(string url)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) return (await File.ReadAllBytesAsync(uri.LocalPath), null);
                if (Application.offline) return (new byte[0], "Cannot resolve destination host");
                using (var response = await client.GetAsync(uri))
                {
                    var body = await response.Content.ReadAsByteArrayAsync();
                    return response.IsSuccessStatusCode ? (body, null) : (body, (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                return (new byte[0], e.Message);
            }
        }

        /// <summary>Done once the fetch has finished and a frame has passed since it began.</summary>
        public bool isDone { get { return fetch.IsCompleted && Time.frameCount > startFrame; } }
        public override bool keepWaiting { get { return !isDone; } }

        public string error { get { return isDone ? fetch.Result.error : null; } }
        public string text { get { return isDone ? Encoding.UTF8.GetString(fetch.Result.bytes) : ""; } }
        /// <summary>
        /// Gives a new 1×1 texture named after the url and ignores the fetched bytes, unlike Unity,
        /// which builds the texture from the downloaded image data.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(1, 1) { name = url }; } }

        public void Dispose() { }
    }
}
