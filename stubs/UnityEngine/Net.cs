// Stand-in of the Unity engine (not Unity): WWW over HttpClient, Ping over the system's ping.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        volatile bool done;
        public string url { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }
        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress is only 0 or 1 here, while Unity's WWW reports fractional download progress
        /// between the two.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public override bool keepWaiting { get { return !done; } }
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }

        public WWW(string url) : this(url, (HttpContent)null) { }
        public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields)) { }
        public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData ?? new byte[0])) { }
        /// <summary>
        /// The headers argument is ignored and never sent with the request, unlike Unity's WWW,
        /// which adds them to the request.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData) { }
        WWW(string url, HttpContent post)
        {
            this.url = url;
            task = Run(post);
        }

        async Task Run(HttpContent post)
        {
            try
            {
                HttpResponseMessage r = post == null ? await client.GetAsync(url) : await client.PostAsync(url, post);
                bytes = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            done = true;
        }

        /// <summary>
        /// Disposing does nothing here, while Unity's WWW releases the request and stops a download
        /// still in progress.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class Ping
    {
        volatile bool done;
        public string ip { get; private set; }
        public int time { get; private set; } = -1;
        public bool isDone { get { return done; } }
        public Ping(string address)
        {
            ip = address;
            Task.Run(() =>
            {
                try
                {
                    using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
                    {
                        System.Net.NetworkInformation.PingReply r = p.Send(address, 2000);
                        if (r.Status == System.Net.NetworkInformation.IPStatus.Success) time = (int)r.RoundtripTime;
                    }
                }
                catch (Exception) { }
                done = true;
            });
        }
        public void DestroyPing() { }
    }
}
