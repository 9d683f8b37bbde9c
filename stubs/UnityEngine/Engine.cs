// Stand-in for the game engine (UnityEngine): the host's entry (EngineHost).
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double last = -1;
        public static Action<string> Log = Console.WriteLine;
        public static bool QuitRequested => Runtime.quitDone;
        public static void Reset()
        {
            Runtime.Reset();
            Input.ResetState(); Cursor.ResetState(); Screen.ResetState(); QualitySettings.ResetState();
            Physics.ResetState(); Camera.ResetState(); Gizmos.ResetState(); PlayerPrefs.ResetState();
            EventSystems.EventSystem.ResetState();
            last = -1;
        }
        public static void RegisterScene(string name, Action build) => Runtime.scenes[name] = build;
        public static void LoadScene(string name) => Runtime.LoadScene(name);
        public static void Frame()
        {
            double t = clock.Elapsed.TotalSeconds, dt = last < 0 ? 1.0 / 60 : Math.Min(t - last, 1.0 / 3);
            last = t;
            Runtime.Frame((float)dt);
        }
        public static void Frame(float deltaTime) => Runtime.Frame(deltaTime);
        public static void Quit() { Runtime.EnsureContext(); Runtime.Quit(); }
        public static IEnumerable<GameObject> Objects => Runtime.objects.ToArray();
        /// <summary>
        /// Unlike the engine's GameObject.Find, which returns only active objects, this falls back
        /// to the first inactive object with the name when no active one has it.
        /// </summary>
        public static GameObject Find(string name) => Runtime.objects.Find(g => g.name == name && g.activeInHierarchy) ?? Runtime.objects.Find(g => g.name == name);
    }
}
