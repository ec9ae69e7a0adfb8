// Stand-in for the Unity engine's WWW web request: sent to the player's server address on this machine (own code, written from the game's calls).
using System;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    /// <summary>
    /// A GET request. The URL's path and query go to Engine.ServerUrl (loopback only); the request is
    /// done when the constructor returns, so runs stay repeatable, and yielding it goes on at once.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string text = "";
        public string error;

        public WWW(string url)
        {
            try
            {
                Uri server = new Uri(Engine.ServerUrl);
                if (!server.IsLoopback) throw new InvalidOperationException("web requests go to 127.0.0.1 only");
                string target = Engine.ServerUrl.TrimEnd('/') + new Uri(url).PathAndQuery;
                HttpResponseMessage reply = client.GetAsync(target).Result;
                text = reply.Content.ReadAsStringAsync().Result;
                if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = (e is AggregateException && e.InnerException != null ? e.InnerException : e).Message;
            }
        }

        public override bool keepWaiting { get { return false; } }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}
