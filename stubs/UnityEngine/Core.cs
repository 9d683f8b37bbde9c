// Stand-in for the game engine (UnityEngine): objects, game objects, components, behaviours, coroutine types, time, debug, application, scenes, inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Object
    {
        static int nextId;
        internal int id = Interlocked.Increment(ref nextId);
        internal bool destroyed;
        string objName = "";
        public string name
        {
            get => this is Component c && c.gameObject != null ? c.gameObject.objName : objName;
            set { if (this is Component c && c.gameObject != null) c.gameObject.objName = value; else objName = value; }
        }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => id;
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public static void Destroy(Object o, float t = 0) => Runtime.Destroy(o, t);
        public static void DontDestroyOnLoad(Object o)
        {
            var g = o as GameObject ?? (o as Component)?.gameObject;
            // This stub keeps the whole root of the hierarchy, even when a child object is passed.
            // Unity applies DontDestroyOnLoad only to root objects and warns otherwise.
            if (g != null) g.transform.root.gameObject.keep = true;
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Runtime.Instantiate(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Runtime.Instantiate(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Runtime.Instantiate(original, null, true, position, rotation);
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var g in Runtime.objects.ToArray())
                if (g.activeInHierarchy) foreach (var c in g.components) if (c is T t) return t;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            foreach (var g in Runtime.objects.ToArray())
                if (g.activeInHierarchy) foreach (var c in g.components) if (c is T t) r.Add(t);
            return r.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep;
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Transform()) { }
        public GameObject(string name, params Type[] types) : this(name, new Transform()) { foreach (var t in types) AddComponent(t); }
        internal GameObject(string name, Transform t)
        {
            this.name = name;
            transform = t;
            t.gameObject = this;
            components.Add(t);
            Runtime.objects.Add(this);
        }
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t.parentT) if (!t.gameObject.active) return false;
                return !destroyed;
            }
        }
        public void SetActive(bool value) { if (active != value) Runtime.ChangeActive(this, () => active = value); }
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        /// <summary>
        /// This stub compares tags by plain string equality. Unity reports an error when the tag it
        /// is compared with is not defined.
        /// </summary>
        public bool CompareTag(string t) => tag == t;
        public T AddComponent<T>() where T : Component => (T)Runtime.AddComponent(this, typeof(T));
        public Component AddComponent(Type t) => Runtime.AddComponent(this, t);
        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (var c in components) if (c is T t) r.Add(t);
            return r.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            foreach (var c in components) if (c is T t) return t;
            foreach (var ch in transform.children.ToArray())
            {
                var r = ch.gameObject.GetComponentInChildren<T>(includeInactive);
                if (r != null) return r;
            }
            return default;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour mb && mb.awoken && !destroyed && gameObject.activeInHierarchy) Runtime.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => on && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Runtime.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Runtime.StartCoroutine(this, Runtime.Call(this, methodName) as IEnumerator, methodName);
        public void StopCoroutine(Coroutine c) { if (c != null) c.done = true; }
        public void StopCoroutine(string methodName) => Runtime.routines.ForEach(c => { if (c.owner == this && c.method == methodName) c.done = true; });
        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var o = (T)Activator.CreateInstance(typeof(T), true);
            Runtime.Fill(o, 0);
            Runtime.Send(o, "Awake");
            Runtime.Send(o, "OnEnable");
            return o;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeAt;
        internal Coroutine waitFor;
        internal bool done;
        internal int frame;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static readonly List<(Vector3 start, Vector3 end, Color color)> drawnLines = new List<(Vector3, Vector3, Color)>();
        public static void Log(object message) => EngineHost.Log?.Invoke(message?.ToString() ?? "Null");
        /// <summary>
        /// Warnings go out as plain log lines with no marking. Unity logs them with the warning
        /// type.
        /// </summary>
        public static void LogWarning(object message) => Log(message);
        /// <summary>
        /// The error shows only as an "Error: " text prefix on a normal log line. Unity logs it
        /// with the error type instead.
        /// </summary>
        public static void LogError(object message) => Log("Error: " + (message ?? "Null"));
        public static void LogException(Exception e) => LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        /// <summary>
        /// Lines are only appended to drawnLines for the host to read, and nothing is drawn. Unity
        /// draws them in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { lock (drawnLines) drawnLines.Add((start, end, color)); }
    }

    public static class Application
    {
        /// <summary>
        /// This stub always returns true. Unity reports whether the player window has focus.
        /// </summary>
        public static bool isFocused => true;
        public static void Quit() => Runtime.Quit();
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute { public int order { get; set; } }
    [AttributeUsage(AttributeTargets.All)] public sealed class SerializeField : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute(float height) { this.height = height; } }
    public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public class ContextMenuItemAttribute : PropertyAttribute { public readonly string name, function; public ContextMenuItemAttribute(string name, string function) { this.name = name; this.function = function; } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        /// <summary>
        /// Only one required type is taken. Unity also has constructors for two and three types,
        /// stored in m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public class ContextMenu : Attribute { public readonly string menuItem; public ContextMenu(string itemName) { menuItem = itemName; } }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute { public readonly string oldName; public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Runtime.RequestScene(sceneName);
    }
}
