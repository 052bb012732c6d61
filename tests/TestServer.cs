namespace Etube.Tests
{
    using System.Net;
    using System.Net.Sockets;
    using Torvofen.EtubeProject;
    using Torvofen.Stubs;

    internal static class TestServer
    {
        /// <summary>Starts the server stand-in on a free port and points the program's proxy setting at it.</summary>
        internal static void StartOnFreePort(ServerStub stub)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            stub.Start(port);
            ProxyServerData proxy = ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings;
            proxy.Enabled = true;
            proxy.UseSystemWebProxy = false;
            proxy.ServerUrl = "127.0.0.1";
            proxy.ServerPort = port;
        }
    }
}
