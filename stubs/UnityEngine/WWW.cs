// Stand-in for the engine's WWW (not the engine): a real HTTP request through HttpClient, which
// honours http_proxy and https_proxy; isDone turns true when the answer or the failure has arrived,
// and Dispose cancels a request still under way.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW : System.IDisposable
    {
        readonly System.Threading.CancellationTokenSource m_cancel = new System.Threading.CancellationTokenSource();
        readonly Task m_task;
        public string url { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }
        public bool isDone { get { return m_task.IsCompleted; } }
        public Texture2D texture { get { return Texture2D.FromPng(url, bytes); } }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            m_task = Run(form);
        }

        async Task Run(WWWForm form)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage response = form == null ? await client.GetAsync(url, m_cancel.Token) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields), m_cancel.Token);
                    bytes = await response.Content.ReadAsByteArrayAsync(m_cancel.Token);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (System.Exception e)
            {
                error = e.Message;
            }
        }

        public void Dispose() { m_cancel.Cancel(); }
    }
}
