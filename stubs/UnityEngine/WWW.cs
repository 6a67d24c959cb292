// Stand-in for UnityEngine.WWW and WWWForm: real HTTP GET/POST with System.Net.Http on a background task.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly List<WWW> pending = new List<WWW>();
        readonly string url;
        readonly Task task;
        byte[] data;
        string err;
        bool done;   // set between frames (WaitPending), so a reply never lands inside the frame that asked for it

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            lock (pending) pending.Add(this);
            task = Task.Run(() => Fetch(form));
        }
        async Task Fetch(WWWForm form)
        {
            try
            {
                using var resp = form == null ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                data = await resp.Content.ReadAsByteArrayAsync();
                if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { err = e is TaskCanceledException ? "Request timeout" : e.Message; }
        }

        // Blocks (for real) until every started request has finished, up to 30 s each.
        internal static void WaitPending()
        {
            WWW[] list;
            lock (pending) { list = pending.ToArray(); pending.Clear(); }
            foreach (var w in list)
            {
                if (!w.task.Wait(TimeSpan.FromSeconds(30))) w.err = "Request timeout";
                w.done = true;
            }
        }

        public override bool keepWaiting => !done;
        public bool isDone => done;
        public string error => done ? err : null;
        public byte[] bytes => done ? data ?? new byte[0] : new byte[0];
        public string text => done && data != null ? Encoding.UTF8.GetString(data) : "";
        /// <summary>
        /// Always a fresh 2 by 2 texture named after the text after the URL's last slash, whatever
        /// was downloaded, where Unity decodes the downloaded image.
        /// </summary>
        public Texture2D texture => new Texture2D(2, 2) { name = url.Substring(url.LastIndexOf('/') + 1) };
        public void Dispose() { }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }
}
