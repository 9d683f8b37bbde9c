// Stand-in for the game's server: starts GameServer.Server on 127.0.0.1:PORT until Ctrl+C, SIGTERM or the end of piped input
// (a job started with & has no input to end, so it keeps running).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new Server();
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            server.Log($"game server on 127.0.0.1:{server.Port} (TCP and UDP); Ctrl+C stops it");
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; done.Set(); };
            using var term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; done.Set(); });
            if (Console.IsInputRedirected && new FileInfo("/proc/self/fd/0").LinkTarget != "/dev/null")
                new Thread(() => { while (Console.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
            done.Wait();
            server.Stop();
        }
    }
}
