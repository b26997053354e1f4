/*
 * Runs a TimeTrackerServer.Server on a free loopback port for one test and exposes its base URL.
 * Dispose stops the server and clears SQLite connection pools.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;

namespace TimeTracker.Tests
{
    /// <summary>
    /// A server stand-in started on a free loopback port for one test.
    /// </summary>
    internal sealed class TestServer : IDisposable
    {
        private readonly TimeTrackerServer.Server _server;

        public TestServer()
        {
            // Port 0 makes the OS pick a free port. The listener is stopped straight away so the
            // server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = $"http://127.0.0.1:{port}/";
            _server = new TimeTrackerServer.Server(port);
            _server.Start();
        }

        public string Url { get; }

        public void Dispose()
        {
            _server.Stop();
            SqliteConnection.ClearAllPools();
        }
    }
}
