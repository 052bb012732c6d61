using System;
using System.Net;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// プロキシサーバー設定 (held by the application settings), applied to every web request and
    /// download of the program.
    /// </summary>
    [Serializable]
    public class ProxyServerData
    {
        /// <summary>
        /// プロキシサーバーを使うか (false: the requests keep the default proxy)
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// システムのプロキシを使うか (false: ServerUrl and ServerPort)
        /// </summary>
        public bool UseSystemWebProxy { get; set; }

        /// <summary>
        /// プロキシサーバーのアドレス
        /// </summary>
        public string ServerUrl { get; set; }

        /// <summary>
        /// プロキシサーバーのポート
        /// </summary>
        public int ServerPort { get; set; }

        /// <summary>
        /// プロキシ認証のユーザ名 (empty: no credentials)
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// プロキシ認証のパスワード
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// リクエストにプロキシを設定する
        /// </summary>
        public void SetProxyTo(WebRequest request)
        {
            if (Enabled)
            {
                request.Proxy = CreateProxy();
            }
        }

        /// <summary>
        /// WebClientにプロキシを設定する
        /// </summary>
        public void SetProxyTo(WebClient client)
        {
            if (Enabled)
            {
                client.Proxy = CreateProxy();
            }
        }

        private IWebProxy CreateProxy()
        {
            IWebProxy proxy = UseSystemWebProxy ? WebRequest.GetSystemWebProxy() : new WebProxy(new UriBuilder(ServerUrl) { Port = ServerPort }.Uri);
            if (!string.IsNullOrEmpty(UserName))
            {
                proxy.Credentials = new NetworkCredential(UserName, Password);
            }
            return proxy;
        }
    }
}
