// Stand-in for the game engine (UnityEngine): JsonUtility with the engine's field rules, and PlayerPrefs kept in a JSON file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
        const int MaxDepth = 10;

        // Serialized fields: public or [SerializeField], not static, readonly or [NonSerialized], of a serializable type;
        // base class fields first; the engine's own Object classes contribute none.
        static FieldInfo[] Fields(Type t)
        {
            lock (cache)
            {
                if (cache.TryGetValue(t, out FieldInfo[] fs)) return fs;
                var list = new List<FieldInfo>();
                for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType)
                {
                    if (typeof(Object).IsAssignableFrom(b) && b.Assembly == typeof(Object).Assembly) break;
                    int at = 0;
                    foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Serializable(f.FieldType))
                            list.Insert(at++, f);
                }
                return cache[t] = list.ToArray();
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            Type e = Runtime.Element(t);
            if (e != null) return Runtime.Element(e) == null && Serializable(e);
            if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsPointer || t.ContainsGenericParameters) return false;
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
        }

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, IndentSize = 4, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(w, obj, obj.GetType(), 0);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static void Write(Utf8JsonWriter w, object v, Type t, int depth)
        {
            Type e;
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t == typeof(float)) w.WriteNumberValue((float)v);
            else if (t == typeof(double)) w.WriteNumberValue((double)v);
            else if (t == typeof(ulong)) w.WriteNumberValue((ulong)v);
            else if (t.IsPrimitive || t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
            else if ((e = Runtime.Element(t)) != null)
            {
                w.WriteStartArray();
                if (v != null && depth < MaxDepth) foreach (object x in (IEnumerable)v) Write(w, x, e, depth + 1);
                w.WriteEndArray();
            }
            else
            {
                w.WriteStartObject();
                if (depth < MaxDepth)
                {
                    v ??= Runtime.New(t);
                    foreach (FieldInfo f in Fields(t)) { w.WritePropertyName(f.Name); Write(w, f.GetValue(v), f.FieldType, depth + 1); }
                }
                w.WriteEndObject();
            }
        }

        static JsonDocument Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) throw new ArgumentException("JSON parse error: The document is empty.");
            try { return JsonDocument.Parse(json); }
            catch (JsonException ex) { throw new ArgumentException("JSON parse error: " + ex.Message); }
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            using (JsonDocument d = Parse(json)) Read(d.RootElement, objectToOverwrite.GetType(), objectToOverwrite);
        }

        // The value for a field of type t read from e; a value of the wrong kind leaves the old one.
        static object Read(JsonElement e, Type t, object old)
        {
            JsonValueKind k = e.ValueKind;
            Type el;
            if (t == typeof(string)) return k == JsonValueKind.String ? e.GetString() : old;
            if (t == typeof(bool)) return k == JsonValueKind.True || k == JsonValueKind.False ? e.GetBoolean() : old;
            if (t.IsPrimitive || t.IsEnum)
            {
                if (k != JsonValueKind.Number) return old;
                if (t == typeof(float) || t == typeof(double)) return Convert.ChangeType(e.GetDouble(), t);
                object n = e.TryGetInt64(out long l) ? l : e.TryGetUInt64(out ulong u) ? u : (object)(long)e.GetDouble();
                return t.IsEnum ? Enum.ToObject(t, n) : Convert.ChangeType(n, t);
            }
            if ((el = Runtime.Element(t)) != null)
            {
                if (k != JsonValueKind.Array) return old;
                var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(el));
                foreach (JsonElement x in e.EnumerateArray()) items.Add(Read(x, el, el.IsValueType ? Runtime.New(el) : el == typeof(string) ? "" : null));
                if (!t.IsArray) return items;
                Array a = Array.CreateInstance(el, items.Count);
                items.CopyTo(a, 0);
                return a;
            }
            if (k != JsonValueKind.Object) return old;
            object target = old ?? Runtime.New(t);
            foreach (FieldInfo f in Fields(t))
                if (e.TryGetProperty(f.Name, out JsonElement p)) f.SetValue(target, Read(p, f.FieldType, f.GetValue(target)));
            return target;
        }
    }

    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string> prefs;

        // The file: PLAYERPREFS_PATH if set, else playerprefs.json in the current directory. Setting it reloads.
        public static string Path
        {
            // Unity keeps player prefs in a platform store such as the registry or a plist file,
            // not in a file chosen by an environment variable.
            get => path ??= Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string p && p != "" ? p : System.IO.Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json");
            set { path = value; prefs = null; }
        }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, string>();
                try { if (File.Exists(Path)) prefs = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)); }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + Path + ": " + e.Message); }
                return prefs;
            }
        }

        internal static void ResetState() { prefs = null; }

        public static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)));
            File.WriteAllText(Path + ".tmp", JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(Path + ".tmp", Path, true);
        }

        /// <summary>
        /// Writes the whole file on every call; Unity's SetString only changes memory until Save is
        /// called or the application quits.
        /// </summary>
        public static void SetString(string key, string value) { Prefs[key] = value ?? ""; Save(); }
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out string v) ? v : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        /// <summary>
        /// Also writes the file at once, unlike Unity's DeleteAll.
        /// </summary>
        public static void DeleteAll() { Prefs.Clear(); Save(); }
    }
}
