// Stands in for the company server's process: serves BackendServer on a loopback prefix until Ctrl+C or SIGTERM.
using System;
using System.Threading;

namespace SalesApp.Stubs.Backend
{
    /// <summary>
    /// Usage: dotnet run --project stubs/Backend -- [PREFIX] [DATA_FOLDER]
    /// PREFIX defaults to http://127.0.0.1:5080/ (port 0 picks a free port); DATA_FOLDER defaults to a fresh temp folder.
    /// A data folder without seed.json is filled from the seed (data/); one with seed.json is used as it is.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new BackendServer { Log = Console.Out };
            server.Start(args.Length > 0 ? args[0] : "http://127.0.0.1:5080/", args.Length > 1 ? args[1] : null);
            Console.WriteLine("Backend listening on {0}, data folder {1}", server.BaseUrl, server.DataFolder);
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
            done.Wait();
            server.Stop();
        }
    }
}
