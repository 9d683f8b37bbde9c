// Stand-in for the game engine (UnityEngine): the runtime - frame loop, messages by reflection, coroutines, main-thread context, destroy, instantiate, serialization fill, scenes.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Post queues work for Pump to run on the main thread, but Send is left to the base class,
    /// which runs the callback at once on the calling thread; Unity's context instead waits for the
    /// main thread when Send comes from another thread.
    /// </summary>
    sealed class MainThreadContext : SynchronizationContext
    {
        readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
        public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
        public override SynchronizationContext CreateCopy() => this;
        internal void Pump()
        {
            for (int n = queue.Count; n > 0 && queue.TryDequeue(out var w); n--)
                try { w.Item1(w.Item2); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    static class Runtime
    {
        const double Fixed = 0.02;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(Object o, double at)> doomed = new List<(Object, double)>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static MainThreadContext context = new MainThreadContext();
        internal static Thread mainThread;
        internal static double now, fixedNow;
        internal static int frameNo;
        internal static string pendingScene;
        internal static bool quitting, quitDone;
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        static readonly HashSet<FieldInfo> noCopy = new HashSet<FieldInfo>
        {
            typeof(Object).GetField("id", All), typeof(Object).GetField("destroyed", All),
            typeof(MonoBehaviour).GetField("awoken", All), typeof(MonoBehaviour).GetField("started", All)
        };

        static Runtime()
        {
            EnsureContext();
            // As the engine does, an exception that ends a thread of the game is logged and the rest goes on:
            // the dying thread is parked so that the process lives.
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                if (Thread.CurrentThread == mainThread) return;
                if (!quitting) Debug.LogException(e.ExceptionObject as Exception);
                Thread.Sleep(Timeout.Infinite);
            };
        }

        internal static void Reset()
        {
            foreach (var g in objects.ToArray()) if (g.transform.parentT == null) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); routines.Clear(); doomed.Clear(); scenes.Clear();
            lock (Debug.drawnLines) Debug.drawnLines.Clear();
            now = fixedNow = 0; frameNo = 0; pendingScene = null; quitting = quitDone = false;
            Time.time = Time.deltaTime = 0; Time.frameCount = 0;
            context = new MainThreadContext();
            EnsureContext();
        }

        internal static void EnsureContext()
        {
            mainThread = Thread.CurrentThread;
            if (SynchronizationContext.Current != context) SynchronizationContext.SetSynchronizationContext(context);
        }

        // ---- messages ----
        static MethodInfo Method(Type type, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name), out var m)) return m;
                for (var t = type; m == null && t != null && t.Assembly != typeof(object).Assembly; t = t.BaseType)
                    foreach (var x in t.GetMethods(All)) if (x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition) { m = x; break; }
                return methods[(type, name)] = m;
            }
        }

        internal static object Call(object target, string name, object arg = null)
        {
            var m = Method(target.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static void Send(object target, string name, object arg = null)
        {
            if (Call(target, name, arg) is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, null);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.on && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        // ---- frame ----
        internal static void Frame(float dt)
        {
            EnsureContext();
            frameNo++;
            now += dt;
            Time.time = (float)now;
            Time.deltaTime = dt;
            lock (Debug.drawnLines) Debug.drawnLines.Clear();
            Input.FrameStart();
            foreach (var b in behaviours.ToArray())
                if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
            // Every fixed step owed since the last frame is run, however large dt is; Unity caps
            // the time caught up per frame at its maximum allowed timestep, a third of a second by
            // default.
            while (fixedNow + Fixed <= now + 1e-9)
            {
                fixedNow += Fixed;
                Time.time = (float)fixedNow;
                Time.deltaTime = (float)Fixed;
                Each("FixedUpdate");
                Physics.Step();
            }
            Time.time = (float)now;
            Time.deltaTime = dt;
            Camera.MouseStep();
            Each("Update");
            foreach (var c in routines.ToArray())
                if (!c.done && c.frame != frameNo && now >= c.resumeAt - 1e-9 && (c.waitFor == null || c.waitFor.done)) Step(c);
            routines.RemoveAll(c => c.done);
            context.Pump();
            Each("LateUpdate");
            Input.FrameEnd();
            foreach (var d in doomed.ToArray())
                if (d.at <= now + 1e-9) { doomed.Remove(d); DestroyNow(d.o); }
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
            Time.frameCount++;
        }

        static void Each(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled && Method(b.GetType(), message) != null) Send(b, message);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e, string method)
        {
            if (e == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, method = method };
            c.stack.Push(e);
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = frameNo;
            c.waitFor = null;
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.done = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator inner: c.stack.Push(inner); continue;
                    case WaitForSeconds w: c.resumeAt = now + w.seconds; return;
                    case Coroutine other: c.waitFor = other; return;
                    // Any other yielded value, null included, resumes on the next frame after
                    // Update; in Unity, WaitForFixedUpdate and WaitForEndOfFrame resume at other
                    // points of the frame.
                    default: c.resumeAt = 0; return;
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var c in routines) if (c.owner == mb) c.done = true;
        }

        // ---- creation, activation, destruction ----
        internal static Component AddComponent(GameObject g, Type t)
        {
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + t.Name + "' is not a component type that can be added.");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(t)) return ReplaceTransform(g, t);
            // Only the first type of each RequireComponent is added; Unity's attribute can name up
            // to three types and adds all of them.
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && !r.m_Type0.IsAbstract && g.GetComponent(r.m_Type0) == null) AddComponent(g, r.m_Type0);
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = g;
            g.components.Add(c);
            Fill(c, 0);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (g.activeInHierarchy) Wake(mb);
            }
            return c;
        }

        static Transform ReplaceTransform(GameObject g, Type t)
        {
            var old = g.transform;
            if (t.IsInstanceOfType(old)) return old;
            var n = (Transform)Activator.CreateInstance(t, true);
            n.gameObject = g;
            n.lp = old.lp; n.lr = old.lr; n.ls = old.ls;
            n.parentT = old.parentT;
            if (n.parentT != null) n.parentT.children[n.parentT.children.IndexOf(old)] = n;
            n.children = old.children;
            foreach (var ch in n.children) ch.parentT = n;
            g.components[g.components.IndexOf(old)] = n;
            g.transform = n;
            old.destroyed = true;
            return n;
        }

        internal static List<GameObject> Subtree(GameObject g, List<GameObject> into = null)
        {
            into = into ?? new List<GameObject>();
            into.Add(g);
            foreach (var ch in g.transform.children.ToArray()) Subtree(ch.gameObject, into);
            return into;
        }

        internal static void ChangeActive(GameObject g, Action change)
        {
            var sub = Subtree(g);
            var before = sub.ConvertAll(x => x.activeInHierarchy);
            change();
            for (int i = 0; i < sub.Count; i++)
            {
                bool after = sub[i].activeInHierarchy;
                if (after == before[i]) continue;
                foreach (var c in sub[i].components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (after) Wake(mb);
                    else { StopCoroutines(mb); if (mb.awoken && mb.on) Send(mb, "OnDisable"); }
                }
            }
        }

        internal static void Destroy(Object o, float t)
        {
            if (o != null) doomed.Add((o, now + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                var sub = Subtree(g);
                foreach (var x in sub)
                    if (x.activeInHierarchy) foreach (var c in x.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken && mb.on) Send(mb, "OnDisable");
                foreach (var x in sub)
                    foreach (var c in x.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                g.transform.parentT?.children.Remove(g.transform);
                foreach (var x in sub)
                {
                    foreach (var c in x.components) Forget(c);
                    x.destroyed = true;
                    objects.Remove(x);
                }
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.on && c.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else o.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { behaviours.Remove(mb); StopCoroutines(mb); }
        }

        // ---- scenes and quit ----
        internal static void RequestScene(string name)
        {
            if (scenes.ContainsKey(name)) pendingScene = name;
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
        }

        internal static void LoadScene(string name)
        {
            EnsureContext();
            if (!scenes.TryGetValue(name, out var build)) { RequestScene(name); return; }
            foreach (var g in objects.ToArray())
                if (!g.keep && g.transform.parentT == null) DestroyNow(g);
            build();
        }

        internal static void Quit()
        {
            if (mainThread != null && Thread.CurrentThread != mainThread) { context.Post(_ => Quit(), null); return; }
            if (quitting) return;
            quitting = true;
            foreach (var b in behaviours.ToArray()) if (b.awoken && !b.destroyed) Send(b, "OnApplicationQuit");
            quitDone = true;
        }

        // ---- serialization fill (engine rule) ----
        static List<FieldInfo> Fields(Type type)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(type, out var list)) return list;
                list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType) list.AddRange(t.GetFields(All));
                return fieldCache[type] = list;
            }
        }

        static bool Serialized(FieldInfo f) =>
            f.DeclaringType.Assembly != engine && !f.IsInitOnly && !NonSerialized(f) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        static bool NonSerialized(FieldInfo f) => f.IsDefined(typeof(NonSerializedAttribute), false);

        static bool SerializableType(Type t) =>
            t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && !t.IsArray && !t.IsAbstract
            && !(t.Namespace ?? "").StartsWith("System") && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static Type Element(Type t) => t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;

        static bool EngineKeeps(Type t)
        {
            var e = Element(t);
            if (e != null) t = e;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Assembly == engine) || SerializableType(t);
        }

        internal static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        internal static void Fill(object o, int depth)
        {
            // Nested serializable objects are filled only through depth 7 here; Unity's serializer
            // has a depth limit of 10.
            if (depth > 7) return;
            foreach (var f in Fields(o.GetType()))
            {
                if (!Serialized(f)) continue;
                var ft = f.FieldType;
                var v = f.GetValue(o);
                if (v == null)
                {
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (IsList(ft)) v = Activator.CreateInstance(ft);
                    else if (ft.IsClass && SerializableType(ft)) v = New(ft);
                    else continue;
                    f.SetValue(o, v);
                }
                if (SerializableType(ft))
                {
                    Fill(v, depth + 1);
                    if (ft.IsValueType) f.SetValue(o, v);
                }
                else if (v is IList list && Element(ft) is Type et && et.IsClass && SerializableType(et))
                    for (int i = 0; i < list.Count; i++) Fill(list[i] ?? (list[i] = New(et)), depth + 1);
            }
        }

        // ---- instantiate ----
        internal static Object Instantiate(Object original, Transform parent, bool pose, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var copy = (Object)New(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                Fill(copy, 0);
                return copy;
            }
            var gos = Subtree(src);
            var pairs = new List<(Component, Component)>();
            foreach (var g in gos)
            {
                var t = (Transform)Activator.CreateInstance(g.transform.GetType(), true);
                var n = new GameObject(g.name, t) { active = g.active, tag = g.tag, layer = g.layer };
                map[g] = n;
                foreach (var c in g.components)
                {
                    var nc = c is Transform ? t : (Component)Activator.CreateInstance(c.GetType(), true);
                    nc.gameObject = n;
                    if (nc != t) n.components.Add(nc);
                    map[c] = nc;
                    pairs.Add((c, nc));
                }
            }
            foreach (var (a, b) in pairs) CopyFields(a, b, map, 0);
            var root = ((GameObject)map[src]).transform;
            root.name = src.name + "(Clone)";
            root.parentT = parent;
            parent?.children.Add(root);
            if (pose) { root.position = position; root.rotation = rotation; }
            else if (parent == null) { root.lp = src.transform.position; root.lr = src.transform.rotation; }
            foreach (var (_, b) in pairs)
            {
                Fill(b, 0);
                if (b is MonoBehaviour mb) behaviours.Add(mb);
            }
            foreach (var g in gos)
            {
                var n = (GameObject)map[g];
                if (n.activeInHierarchy) foreach (var c in n.components.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
            }
            return (Object)map[original];
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (var f in Fields(from.GetType()))
                if (!noCopy.Contains(f) && (f.DeclaringType.Assembly == engine ? !NonSerialized(f) : Serialized(f) && EngineKeeps(f.FieldType)))
                    f.SetValue(to, Copy(f.GetValue(from), map, depth));
        }

        static object Copy(object v, Dictionary<object, object> map, int depth)
        {
            // Past depth 7, values are shared with the clone rather than copied; Unity copies
            // serialized data down to its depth limit of 10.
            if (v == null || v is string || v is Delegate || depth > 7) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (IsList(t) || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                if (!(v is IList l)) return Activator.CreateInstance(t, v);
                var n = (IList)Activator.CreateInstance(t);
                foreach (var x in l) n.Add(Copy(x, map, depth + 1));
                return n;
            }
            if (!SerializableType(t)) return v;
            var copy = t.IsValueType ? v : New(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
