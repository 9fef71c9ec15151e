using System.Net;
using System.Net.Sockets;

namespace Tests
{
    internal static class Loopback
    {
        /// <summary>
        /// Starts a listener on a free loopback port and gives its base URL, ending in a slash.
        /// </summary>
        public static HttpListener Listen(out string url)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = $"http://127.0.0.1:{port}/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            return listener;
        }
    }
}
