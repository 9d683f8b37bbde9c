// Host: the start. Builds the launcher or the game scene, runs the frame loop in real time and applies typed commands.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    public const string GameSceneName = "NeverRageGame";

    public static void RegisterScenes(int port)
    {
        EngineHost.RegisterScene(LauncherScene.Name, () => LauncherScene.Build(port));
        EngineHost.RegisterScene(GameSceneName, () => GameScene.Build(true));
    }

    static void Main(string[] args)
    {
        int port = 0;
        bool game = args.Length > 0 && args[0] == "game";
        if (!game && !(args.Length > 1 && args[0] == "launcher" && int.TryParse(args[1], out port)))
        {
            Console.Error.WriteLine("usage: dotnet run --project host -- launcher PORT | game");
            Environment.Exit(2);
        }
        RegisterScenes(port);
        if (game) GameScene.Build(false);
        else EngineHost.LoadScene(LauncherScene.Name);

        var lines = new ConcurrentQueue<string>();
        bool eof = false;
        new Thread(() =>
        {
            string l;
            while ((l = Console.ReadLine()) != null) lines.Enqueue(l);
            Volatile.Write(ref eof, true);
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        double next = 0, waitUntil = 0;
        while (!EngineHost.QuitRequested)
        {
            if (clock.Elapsed.TotalSeconds >= waitUntil)
            {
                bool end = Volatile.Read(ref eof);
                if (lines.TryDequeue(out var line)) waitUntil = clock.Elapsed.TotalSeconds + Commands.Run(line);
                else if (end) { EngineHost.Quit(); break; }
            }
            if (EngineHost.QuitRequested) break;
            EngineHost.Frame();
            Commands.AfterFrame();
            next += 1.0 / 60;
            double d = next - clock.Elapsed.TotalSeconds;
            if (d > 0) Thread.Sleep(TimeSpan.FromSeconds(d));
            else if (d < -0.25) next = clock.Elapsed.TotalSeconds;
        }
        Console.Out.Flush();
        Environment.Exit(0);
    }
}
