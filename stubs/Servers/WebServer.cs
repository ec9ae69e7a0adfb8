// Stand-in for the game's web server (account and map pages): a small HTTP server on 127.0.0.1 that the
// WWW stand-in's requests reach (own code, written from the game's calls).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Servers
{
    /// <summary>Marks a method of WebServer that answers the page of that name (e.g. "adduser.php").</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PageAttribute : Attribute
    {
        public readonly string Name;
        public PageAttribute(string name) { Name = name; }
    }

    /// <summary>
    /// Each page is a method of this partial class, string Page(NameValueCollection query), marked
    /// [Page("name.php")]; one file per server (Accounts.cs, ...). The reply body is the method's
    /// return value. State is kept under the data folder (Engine.DataPath); pages run one at a time.
    /// </summary>
    public sealed partial class WebServer : IDisposable
    {
        // The key that the game salts its request hashes with (the placeholder of the game's code).
        const string SecretKey = "SECRET_KEY_PLACEHOLDER";

        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, MethodInfo> pages = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The server's address, e.g. http://127.0.0.1:41234</summary>
        public readonly string Url;

        /// <summary>Starts on a free loopback port.</summary>
        public WebServer()
        {
            foreach (MethodInfo m in typeof(WebServer).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                foreach (PageAttribute p in m.GetCustomAttributes<PageAttribute>()) pages[p.Name] = m;
            Url = "http://127.0.0.1:" + FreePort();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);   // on the thread pool: no caller's context waits for it
        }

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }   // stopped
                Answer(context);
            }
        }

        void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string page = path.Substring(path.LastIndexOf('/') + 1);
            MethodInfo handler;
            string body;
            if (pages.TryGetValue(page, out handler))
                try { lock (this) body = (string)handler.Invoke(this, new object[] { Query(context.Request) }); }
                catch (TargetInvocationException e)
                {
                    context.Response.StatusCode = 500;
                    body = e.InnerException.Message;
                }
            else
            {
                context.Response.StatusCode = 404;
                body = "No page " + page;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>The game's request hash: hex MD5 of the fields followed by the secret key.</summary>
        static bool HashOk(string hash, params string[] fields)
        {
            byte[] md5 = MD5.HashData(Encoding.UTF8.GetBytes(string.Concat(fields) + SecretKey));
            return string.Equals(hash, Convert.ToHexString(md5), StringComparison.OrdinalIgnoreCase);
        }

        public void Dispose()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }
    }
}
