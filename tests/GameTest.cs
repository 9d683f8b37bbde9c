using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of the job tests: a fresh engine, captured logs and a private preferences file per test.
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Logs = new List<string>();
    protected GameServer.Server Server;
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

    protected GameTest()
    {
        EngineHost.Reset();
        EngineHost.Log = line => { lock (Logs) Logs.Add(line); };
        PlayerPrefs.Path = prefsFile;
    }

    public virtual void Dispose()
    {
        Server?.Stop();
        EngineHost.Reset();
        File.Delete(prefsFile);
    }

    protected int StartServer()
    {
        Server = new GameServer.Server { Log = line => { lock (Logs) Logs.Add("server: " + line); } };
        Server.Start(0);
        return Server.Port;
    }

    protected static GameObject Obj(string name) => EngineHost.Find(name);
    protected static T Get<T>(string name) where T : Component => EngineHost.Find(name).GetComponent<T>();

    protected static void Frames(int count, float deltaTime = 1f / 60f)
    {
        for (int i = 0; i < count; i++) EngineHost.Frame(deltaTime);
    }

    // The registered component stays registered when re-enabled; a second one (set up before it is enabled) destroys itself.
    protected static void Kept<T>(Func<T> registered, Action<T> setUp = null) where T : MonoBehaviour
    {
        var first = registered();
        first.enabled = false;
        first.enabled = true;
        var other = new GameObject(typeof(T).Name + "2");
        other.SetActive(false);
        var second = other.AddComponent<T>();
        setUp?.Invoke(second);
        other.SetActive(true);
        Frames(1);
        Assert.True(registered() == first && first != null && second == null);
    }

    // A key down for one frame, then up for one.
    protected static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Frames(1);
        Input.SetKey(key, false);
        Frames(1);
    }

    // Runs frames in real time until the condition holds; false when the time runs out.
    protected static bool Until(Func<bool> condition, float seconds = 10)
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.UtcNow > end) return false;
            EngineHost.Frame(1f / 60f);
            Thread.Sleep(5);
        }
        return true;
    }

    protected bool Logged(string part)
    {
        lock (Logs) return Logs.Exists(l => l.Contains(part));
    }

    // The last token the server mailed to this address, once it has.
    protected string Token(string email)
    {
        Assert.True(Until(() => Logged("mail to " + email + ": token ")));
        lock (Logs) return Regex.Match(Logs.FindLast(l => l.Contains("mail to " + email + ": token ")), @"token (\d+)").Groups[1].Value;
    }

    protected static object Field(object target, string name)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return f.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }
}
