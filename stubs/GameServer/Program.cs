// Stand-in for the game's server: starts GameServer.Server on 127.0.0.1:PORT until Ctrl+C or end of input.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new Server();
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            server.Log($"game server on 127.0.0.1:{server.Port} (TCP and UDP); Ctrl+C or end of input stops it");
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; done.Set(); };
            new Thread(() => { while (Console.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
            done.Wait();
            server.Stop();
        }
    }
}
