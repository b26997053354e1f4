// Stand-in of the TimeTracker server: starts it on 127.0.0.1 at the port given on the command line.
using System;
using System.Threading;

namespace TimeTrackerServer
{
    /// <summary>
    /// Usage: TimeTrackerServer [port] [seed.json]. Runs until stopped (Ctrl+C). The setting
    /// TIMETRACKER_SERVER_STATE names the state file that keeps the server's changes between runs.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var server = new Server(port, args.Length > 1 ? args[1] : null, Environment.GetEnvironmentVariable("TIMETRACKER_SERVER_STATE"));
            server.Start();
            Console.WriteLine($"TimeTracker server stand-in listening on http://127.0.0.1:{port}/");
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.Stop();
        }
    }
}
