// Stand-in for the Unity engine's WWW: a real HTTP request, POST with data and GET without.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();

        readonly HttpRequestMessage m_message;
        readonly Task m_request;
        string m_error;
        string m_text = string.Empty;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
                message.Content = new ByteArrayContent(postData);
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                        message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            m_message = message;
            m_request = Send(message);
        }

        // Releases the request and its body.
        public void Dispose()
        {
            // Unity's Dispose aborts a download in progress; here only the request message is
            // disposed and nothing is cancelled.
            m_message.Dispose();
        }

        async Task Send(HttpRequestMessage message)
        {
            try
            {
                using (HttpResponseMessage response = await s_client.SendAsync(message))
                {
                    m_text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
        }

        public bool isDone
        {
            get { return m_request.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get { return isDone ? m_error : null; }
        }

        public string text
        {
            get { return isDone ? m_text : string.Empty; }
        }

        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }
}
