// Stand-in for the servers the program talks to over HTTP; it is not those servers.
// One HttpListener on http://*:PORT/ that answers for whatever host a request names, so the
// program reaches it through its own proxy setting (127.0.0.1:PORT). Requests are dispatched by
// path: /api/... is the service-support web API (ServiceSupportApi); with a folder, the update-check
// page and its files (UpdateSite). With a user name and password it first asks for proxy
// credentials (407) as a proxy that needs them does. Each --grant gives every user it registers
// that screen authority (an authType name of the program, e.g. WarrantyAvailable).
// Program: ServerStub.exe PORT [PROXY_USER PROXY_PASSWORD] [--updates FOLDER] [--grant AUTHORITY]...
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Torvofen.Stubs
{
    /// <summary>
    /// 中継サーバーの代わりに応答するHTTPサーバー
    /// </summary>
    public class ServerStub
    {
        private HttpListener listener;
        private string proxyAuthorization;

        /// <summary>サービスサポートAPIの状態</summary>
        public ServiceSupportApi ServiceSupport { get; } = new ServiceSupportApi();

        /// <summary>更新確認ページとダウンロードファイル(nullなら無し)</summary>
        public UpdateSite UpdateSite { get; set; }

        public static void Main(string[] args)
        {
            var stub = new ServerStub();
            var rest = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--updates")
                {
                    stub.UpdateSite = new UpdateSite(args[++i]);
                }
                else if (args[i] == "--grant")
                {
                    stub.ServiceSupport.GrantedAuthorities.Add(args[++i]);
                }
                else
                {
                    rest.Add(args[i]);
                }
            }
            args = rest.ToArray();
            stub.Start(int.Parse(args[0]), args.Length > 2 ? args[1] : null, args.Length > 2 ? args[2] : null);
            Console.WriteLine("Listening on port {0}; Enter ends.", args[0]);
            Console.ReadLine();
            stub.Stop();
        }

        /// <summary>
        /// ポートで待ち受けを開始する (with a user name, requests need those proxy credentials)
        /// </summary>
        public void Start(int port, string proxyUser = null, string proxyPassword = null)
        {
            if (proxyUser != null)
            {
                proxyAuthorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(proxyUser + ":" + proxyPassword));
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                if (proxyAuthorization != null && context.Request.Headers["Proxy-Authorization"] != proxyAuthorization)
                {
                    response.StatusCode = 407;
                    response.AddHeader("Proxy-Authenticate", "Basic realm=\"stub\"");
                }
                else if (UpdateSite != null && UpdateSite.Handle(context))
                {
                    return;
                }
                else if (context.Request.Url.AbsolutePath.StartsWith("/api/"))
                {
                    byte[] body;
                    using (var stream = new MemoryStream())
                    {
                        context.Request.InputStream.CopyTo(stream);
                        body = stream.ToArray();
                    }
                    string json = ServiceSupport.Answer(context.Request.Url.AbsolutePath.Substring(5), context.Request.ContentType, body);
                    byte[] bytes = Encoding.UTF8.GetBytes(json);
                    response.ContentType = "application/json; charset=utf-8";
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    response.StatusCode = 404;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                response.StatusCode = 500;
            }
            response.Close();
        }
    }
}
