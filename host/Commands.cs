// Host: the typed commands (the engine's input devices and inspector), applied one a frame on the main thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// DeclaredOnly means each lookup returns one type's own members. Members, Fields and Call
    /// therefore walk BaseType themselves to reach inherited fields, properties and methods.
    /// </summary>
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// Show lists every simple field only for components from this assembly. FindType searches it
    /// together with the engine assembly.
    /// </summary>
    static readonly Assembly Game = typeof(LoginClient).Assembly;
    /// <summary>
    /// Filled by the first FindType call and kept for the rest of the run.
    /// </summary>
    static Type[] types;
    /// <summary>
    /// Keys pressed by the "key" command that must go up again after one frame. AfterFrame empties
    /// the list.
    /// </summary>
    static readonly List<KeyCode> release = new List<KeyCode>();

    /// <summary>
    /// Lifts each key queued by "key", so such a press lasts one frame. It must run after the frame
    /// that saw the press, or the key stays held. Keys from "hold" are not in the list and stay
    /// down until "release".
    /// </summary>
    public static void AfterFrame()
    {
        foreach (var k in release) Input.SetKey(k, false);
        release.Clear();
    }

    // Runs one line; returns the seconds to keep running frames before the next command.
    public static float Run(string line)
    {
        // Any parse, lookup or reflection failure becomes one printed error and a zero wait, so a
        // script goes on with its next line.
        try { return Exec(line); }
        catch (Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            // Reflection wraps exceptions thrown inside invoked members, possibly more than once.
            // The loop above unwraps them so the member's own message is printed.
            Console.WriteLine("error: " + e.Message);
            return 0;
        }
    }

    static float Exec(string line)
    {
        // Split returns the tokens and, for each token, the index just past its end in the line.
        // Rest uses these indexes to cut the raw remainder.
        var t = Split(line, out var ends);
        // An empty line, or a first token starting with #, runs nothing and waits nothing.
        if (t.Count == 0 || t[0].StartsWith("#")) return 0;
        // Token 0 is the command itself, so Arg(1) is its first argument.
        string Arg(int i) => i < t.Count ? t[i] : throw new Exception("missing argument " + i + " of " + t[0]);
        string Rest(int n)
        {
            // Rest(n) returns everything after token n-1 exactly as typed, so inner spacing
            // survives. For `set Box T.text "a b"`, Rest(3) takes `"a b"` from the end of `T.text`
            // and strips it to `a b`. When n equals the token count, it returns "".
            if (n > t.Count) throw new Exception("missing argument " + n + " of " + t[0]);
            string r = n == t.Count ? "" : line.Substring(ends[n - 1]).Trim();
            // Only one pair of outer quotes is removed. A lone `"` is kept, since this needs at
            // least two characters.
            return r.Length > 1 && r[0] == '"' && r[r.Length - 1] == '"' ? r.Substring(1, r.Length - 2) : r;
        }
        switch (t[0])
        {
            case "type": TypeText(Obj(Arg(1)), Rest(2)); break;
            // Prints whether EventSystem.Click reports the object as clicked.
            case "click": { var go = Obj(Arg(1)); Console.WriteLine(go.name + (EventSystem.Click(go) ? " clicked" : " is not clickable")); break; }
            // The key goes down now and is queued, so AfterFrame lifts it after one frame.
            case "key": { var k = Key(Arg(1)); Input.SetKey(k, true); release.Add(k); break; }
            case "hold": Input.SetKey(Key(Arg(1)), true); break;
            case "release": Input.SetKey(Key(Arg(1)), false); break;
            // Numbers are parsed in invariant culture, so "1.5" works whatever the machine's
            // locale is.
            case "mouse": Input.SetMouseDelta(F(Arg(1)), F(Arg(2))); break;
            case "scroll": Input.SetScroll(new Vector2(0, F(Arg(1)))); break;
            case "mousepos": Input.SetMousePosition(new Vector3(F(Arg(1)), F(Arg(2)), 0)); break;
            // Any second argument other than "down" releases the button.
            case "button": Input.SetMouseButton(int.Parse(Arg(1), Inv), Arg(2) == "down"); break;
            // The only command with a nonzero result. The caller keeps running frames for this
            // many seconds. Without an argument it waits 0.
            case "wait": return t.Count > 1 ? F(t[1]) : 0;
            case "show": Show(Obj(Arg(1))); break;
            case "get":
            {
                // Path turns the first dotted segment into a component or GameObject. It hands
                // back the remaining member names, which are read one after another.
                var p = Path(Obj(Arg(1)), Arg(2), out var target);
                foreach (var m in p) target = GetM(target, m);
                Console.WriteLine(Arg(1) + " " + Arg(2) + " = " + Fmt(target, true));
                break;
            }
            case "set":
            {
                var p = Path(Obj(Arg(1)), Arg(2), out var target);
                // Needs at least one member after the type. A bare "Type" would mean replacing the
                // object itself.
                if (p.Length == 0) throw new Exception("set needs Type.field");
                // Rest(3) keeps spaces, so a string value can hold several words.
                SetPath(target, p, 0, Rest(3));
                // The value is read again after the write, so the output shows what the setter
                // actually kept.
                Console.WriteLine(Arg(1) + " " + Arg(2) + " = " + Fmt(Get(target, p), true));
                break;
            }
            case "add":
            {
                var ty = FindType(Arg(1));
                // The object name defaults to the type name. An existing object with that name is
                // reused; otherwise a new root object is made.
                string n = t.Count > 2 ? t[2] : ty.Name;
                var go = EngineHost.Find(n) ?? new GameObject(n);
                // Nothing is printed when AddComponent returns null.
                if (go.AddComponent(ty) != null) Console.WriteLine("added " + ty.Name + " to " + n);
                break;
            }
            // Every token after the path is an argument, converted later to its parameter's type.
            case "call": Call(Obj(Arg(1)), Arg(2), t.Skip(3).ToArray()); break;
            case "quit": Application.Quit(); break;
            default: throw new Exception("unknown command " + t[0] + " (type click key hold release mouse mousepos scroll button wait show get set add call quit)");
        }
        return 0;
    }

    /// <summary>
    /// Tokens are split by whitespace. A token starting with `"` runs to the next `"`, may hold
    /// spaces and loses its quotes. An unclosed quote runs to the end of the line, and there are no
    /// escapes.
    /// </summary>
    static List<string> Split(string line, out List<int> ends)
    {
        var r = new List<string>();
        ends = new List<int>();
        int i = 0;
        while (true)
        {
            while (i < line.Length && char.IsWhiteSpace(line[i])) i++;
            if (i >= line.Length) return r;
            int s;
            if (line[i] == '"')
            {
                // Skips the opening quote, so the token starts inside it.
                s = ++i;
                while (i < line.Length && line[i] != '"') i++;
                r.Add(line.Substring(s, i - s));
                // Steps past the closing quote when there is one, so ends[k] points after it.
                if (i < line.Length) i++;
            }
            else
            {
                s = i;
                while (i < line.Length && !char.IsWhiteSpace(line[i])) i++;
                r.Add(line.Substring(s, i - s));
            }
            ends.Add(i);
        }
    }

    static float F(string s) => float.Parse(s, Inv);
    static GameObject Obj(string n) => EngineHost.Find(n) ?? throw new Exception("no object named " + n);

    /// <summary>
    /// A single character becomes a KeyCode name: letters are upper-cased ("a" to "A"), digits get
    /// "Alpha" ("3" to "Alpha3"), and punctuation maps by its place in the table string onto the
    /// name array (";" is at index 2, giving "Semicolon"). "enter" and "esc" are aliases; longer
    /// names parse case-insensitively.
    /// </summary>
    static KeyCode Key(string s)
    {
        if (s.Length == 1)
        {
            char c = s[0];
            int i = "[];',./\\-=` ".IndexOf(c);
            s = char.IsLetter(c) ? char.ToUpperInvariant(c).ToString() : char.IsDigit(c) ? "Alpha" + c : i >= 0
                ? new[] { "LeftBracket", "RightBracket", "Semicolon", "Quote", "Comma", "Period", "Slash", "Backslash", "Minus", "Equals", "BackQuote", "Space" }[i] : s;
        }
        else if (s.ToLowerInvariant() == "enter") s = "Return";
        else if (s.ToLowerInvariant() == "esc") s = "Escape";
        // TryParse also accepts numeric strings. IsDefined turns away numbers that name no
        // KeyCode.
        return Enum.TryParse(s, true, out KeyCode k) && Enum.IsDefined(k) ? k : throw new Exception("unknown key " + s);
    }

    static void TypeText(GameObject go, string text)
    {
        // The first of TextInputField, legacy Text or TMP_Text found wins. The cast lets the ??
        // chain have one type.
        Component c = go.GetComponent<TextInputField>() ?? (Component)go.GetComponent<Text>() ?? go.GetComponent<TMP_Text>();
        if (c == null) throw new Exception(go.name + " has no text or input field");
        // An inactive or non-interactable field is reported and left unchanged, without raising an
        // error.
        if (c is Selectable s && (!s.isActiveAndEnabled || !s.IsInteractable())) { Console.WriteLine(go.name + " is not typeable (inactive or not interactable)"); return; }
        // Selects the field in the current EventSystem, as a user click would, before the text
        // changes. This is skipped when there is no current EventSystem.
        if (c is Selectable) EventSystem.current?.SetSelectedGameObject(go);
        // The text member is found by name through the type and its bases, so any of the three
        // component types works.
        SetM(c, Member(c.GetType(), "text"), text);
        Console.WriteLine(go.name + " text = " + Fmt(text));
    }

    /// <summary>
    /// Prints name and parent, own and hierarchy activity, and world position and rotation. Then it
    /// prints one line for each component except the Transform.
    /// </summary>
    static void Show(GameObject go)
    {
        var tr = go.transform;
        Console.WriteLine("name: " + go.name + (tr.parent != null ? " (parent " + tr.parent.name + ")" : ""));
        Console.WriteLine("active: " + go.activeSelf + " (in hierarchy " + go.activeInHierarchy + ")");
        Console.WriteLine("position: " + Fmt(tr.position));
        Console.WriteLine("eulerAngles: " + Fmt(tr.eulerAngles));
        foreach (var c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            var ty = c.GetType();
            var parts = new List<string>();
            // Disabled behaviours are marked first; an enabled one gets no mark.
            if (c is Behaviour be && !be.enabled) parts.Add("enabled=False");
            // Game components show all their simple serialized fields. Other components show only
            // those properties from the fixed list they actually have.
            if (ty.Assembly == Game) parts.Add(Fields(c));
            else
            {
                foreach (var n in new[] { "text", "contentType", "label", "color", "interactable", "value", "isOn", "enabled", "speed", "alpha", "fillAmount" })
                {
                    var p = ty.GetProperty(n, BindingFlags.Public | BindingFlags.Instance);
                    // "enabled" is skipped for behaviours, since they already got a mark above
                    // when disabled.
                    if (p != null && !(n == "enabled" && c is Behaviour)) parts.Add(n + "=" + Fmt(p.GetValue(c)));
                }
                // A camera's enabled state is printed whether it is true or false.
                if (c is Camera cam) parts.Add("enabled=" + cam.enabled);
                if (c is Animator an) parts.Add("state=" + Fmt(an.currentState) + " " + string.Join(" ", an.Parameters.Select(x => x.Key + "=" + Fmt(x.Value))));
            }
            // Empty parts, such as a game component without simple fields, are dropped. The colon
            // appears only when something remains.
            Console.WriteLine(ty.Name + (parts.Any(s => s != "") ? ": " + string.Join(" ", parts.Where(s => s != "")) : ""));
        }
    }

    // Public and serialized fields of simple types, "name=value" each.
    static string Fields(object o)
    {
        var r = new List<string>();
        // Walks from the runtime type up its base classes. It stops at the first class from the
        // engine assembly that holds GameObject, so engine base fields are not listed.
        for (var t = o.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly && t != typeof(object); t = t.BaseType)
            foreach (var f in t.GetFields(All))
                if (!f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Simple(f.FieldType))
                    r.Add(f.Name + "=" + Fmt(f.GetValue(o)));
        return string.Join(" ", r);
    }

    /// <summary>
    /// Simple values print inline. Other field types are skipped by Fields, and Fmt expands them
    /// only when deep is set.
    /// </summary>
    static bool Simple(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color);

    /// <summary>
    /// Up to three decimals with trailing zeros dropped: 1.5f gives "1.5", 2f gives "2", 0.12345f
    /// gives "0.123".
    /// </summary>
    static string N(float f) => f.ToString("0.###", Inv);

    static string Fmt(object v, bool deep = false)
    {
        // Case order matters here. String must come before IEnumerable, since strings are
        // enumerable, and IDictionary must come before IEnumerable.
        switch (v)
        {
            case null: return "null";
            case string s: return "\"" + s + "\"";
            // A destroyed engine object compares false although the reference is not null, so it
            // prints as "null (destroyed)".
            case UnityEngine.Object o: return o ? o.name + " (" + o.GetType().Name + ")" : "null (destroyed)";
            case float f: return N(f);
            case double d: return d.ToString("0.###", Inv);
            case Vector3 a: return "(" + N(a.x) + ", " + N(a.y) + ", " + N(a.z) + ")";
            case Vector2 a: return "(" + N(a.x) + ", " + N(a.y) + ")";
            case Quaternion q: return "(" + N(q.x) + ", " + N(q.y) + ", " + N(q.z) + ", " + N(q.w) + ") euler " + Fmt(q.eulerAngles);
            case Color c: return "RGBA(" + N(c.r) + ", " + N(c.g) + ", " + N(c.b) + ", " + N(c.a) + ")";
            // Dictionaries and other collections show at most 30 entries, then ", ...". Their
            // elements are formatted without deep.
            case IDictionary d: return "{" + string.Join(", ", d.Keys.Cast<object>().Take(30).Select(k => Fmt(k) + ": " + Fmt(d[k]))) + (d.Count > 30 ? ", ..." : "") + "}";
            case IEnumerable e: { var l = e.Cast<object>().ToList(); return "[" + string.Join(", ", l.Take(30).Select(x => Fmt(x))) + (l.Count > 30 ? ", ..." : "") + "]"; }
        }
        var t = v.GetType();
        // Only the top-level value is expanded into {fields}, because Fields formats each field
        // without deep.
        if (deep && !Simple(t) && t.Assembly != typeof(object).Assembly) return "{" + Fields(v) + "}";
        // Formattable values such as ints and enums are printed in invariant culture.
        return v is IFormattable fm ? fm.ToString(null, Inv) : v.ToString();
    }

    static Type FindType(string n)
    {
        // Only types from the game and engine assemblies, collected once.
        types ??= new[] { Game, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes()).ToArray();
        // An exact Name or FullName match comes first, then a case-insensitive short name. When
        // names repeat, the first in assembly order wins.
        return types.FirstOrDefault(t => t.Name == n || t.FullName == n) ?? types.FirstOrDefault(t => string.Equals(t.Name, n, StringComparison.OrdinalIgnoreCase))
            ?? throw new Exception("no type named " + n);
    }

    // "Type.a.b" on an object: the component of that type (or the GameObject) and the member path after it.
    static string[] Path(GameObject go, string path, out object target)
    {
        // Any type the transform is an instance of, such as Transform or a base class like
        // Component, targets the transform. GameObject targets the object itself. "Type" with no
        // dot returns an empty path.
        var p = path.Split('.');
        var t = FindType(p[0]);
        target = t == typeof(GameObject) ? go : t.IsInstanceOfType(go.transform) ? go.transform
            : (object)go.GetComponent(t) ?? throw new Exception(go.name + " has no " + t.Name);
        return p.Skip(1).ToArray();
    }

    /// <summary>
    /// Yields fields and non-indexed properties, own type first and then its bases. Member's first
    /// match therefore prefers a derived member over a base one with the same name.
    /// </summary>
    static IEnumerable<MemberInfo> Members(Type t)
    {
        for (; t != null; t = t.BaseType)
            foreach (var m in t.GetMembers(All)) if (m is FieldInfo || m is PropertyInfo pi && pi.GetIndexParameters().Length == 0) yield return m;
    }

    /// <summary>
    /// Names are matched case-sensitively.
    /// </summary>
    static MemberInfo Member(Type t, string n) => Members(t).FirstOrDefault(m => m.Name == n) ?? throw new Exception(t.Name + " has no field or property " + n);
    static Type MType(MemberInfo m) => m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
    static object GetM(object o, MemberInfo m) => m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o);
    /// <summary>
    /// A null partway through a chain is reported with the member that could not be reached.
    /// </summary>
    static object GetM(object o, string n) => GetM(o ?? throw new Exception("null before ." + n), Member(o.GetType(), n));
    static object Get(object o, string[] p) { foreach (var n in p) o = GetM(o, n); return o; }

    static void SetM(object o, MemberInfo m, object v)
    {
        if (m is FieldInfo f) f.SetValue(o, v);
        else ((PropertyInfo)m).SetValue(o, v);
    }

    /// <summary>
    /// Recurses to the last member and converts the text there. On the way back, each value-type
    /// member is written into its parent, because reading it gave a boxed copy. For
    /// `Transform.position.y 2`: position's copy gets y = 2, then position is assigned that copy.
    /// Reference members already share the change and are not written again.
    /// </summary>
    static object SetPath(object o, string[] p, int i, string v)
    {
        if (o == null) throw new Exception("null before ." + p[i]);
        var m = Member(o.GetType(), p[i]);
        bool last = i == p.Length - 1;
        var x = last ? Conv(v, MType(m)) : SetPath(GetM(o, m), p, i + 1, v);
        if (last || MType(m).IsValueType) SetM(o, m, x);
        return o;
    }

    static object Conv(string s, Type t)
    {
        // A Nullable<T> member is converted as T.
        t = Nullable.GetUnderlyingType(t) ?? t;
        if (t == typeof(string) || t == typeof(object)) return s;
        // "null" is accepted only for reference types. A value type goes on to normal parsing.
        if (s == "null" && !t.IsValueType) return null;
        if (t.IsEnum) return Enum.Parse(t, s, true);
        // "1" is true and "0" is false; anything else goes to bool.Parse, which takes "true" or
        // "false" in any case.
        if (t == typeof(bool)) return s == "1" || s != "0" && bool.Parse(s);
        // Vector-like values are comma lists with optional parentheses, such as "(1, 2, 3)" or
        // "1,2,3". Vector2 needs two numbers, the others three. Extra numbers are ignored, except
        // a fourth Color number, which is alpha and defaults to 1.
        var f = t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Quaternion)
            ? s.Trim('(', ')').Split(',').Select(x => F(x.Trim())).ToArray() : null;
        if (f != null && f.Length < (t == typeof(Vector2) ? 2 : 3)) throw new Exception("expected x,y" + (t == typeof(Vector2) ? "" : ",z") + " for " + t.Name);
        if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
        if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
        if (t == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
        // The three numbers are Euler degrees, so "0,90,0" is a quarter turn about y.
        if (t == typeof(Quaternion)) return Quaternion.Euler(f[0], f[1], f[2]);
        if (t == typeof(GameObject)) return Obj(s);
        // Components are given by object name. A Transform type takes the object's transform; any
        // other type takes that object's component.
        if (typeof(Component).IsAssignableFrom(t)) { var go = Obj(s); return typeof(Transform).IsAssignableFrom(t) ? go.transform : go.GetComponent(t) ?? throw new Exception(s + " has no " + t.Name); }
        // Anything else goes through Convert.ChangeType in invariant culture, e.g. "5" to int.
        return Convert.ChangeType(s, t, Inv);
    }

    static void Call(GameObject go, string path, string[] args)
    {
        var p = Path(go, path, out var target);
        if (p.Length == 0) throw new Exception("call needs Type.Method");
        // Members before the last segment lead to the object on which the method is called.
        target = Get(target, p.Take(p.Length - 1).ToArray()) ?? throw new Exception("null target");
        string name = p[p.Length - 1];
        var ms = new List<MethodInfo>();
        // Keeps overloads from every base level that can take this many arguments: at least that
        // many parameters, and no more required ones.
        for (var t = target.GetType(); t != null; t = t.BaseType)
            ms.AddRange(t.GetMethods(All).Where(m => m.Name == name && m.GetParameters().Length >= args.Length && m.GetParameters().Count(x => !x.IsOptional) <= args.Length));
        if (ms.Count == 0) throw new Exception(target.GetType().Name + " has no method " + name + " taking " + args.Length + " arguments");
        Exception err = null;
        // Overloads with the fewest parameters are tried first, and the first whose arguments all
        // convert is invoked. Only conversion failures move on to the next overload; an exception
        // from the invoked method itself reaches Run.
        foreach (var mi in ms.OrderBy(m => m.GetParameters().Length))
        {
            object[] a;
            // Optional parameters left without arguments get their declared defaults.
            try { a = mi.GetParameters().Select((x, i) => i < args.Length ? Conv(args[i], x.ParameterType) : x.DefaultValue).ToArray(); }
            catch (Exception e) { err = e; continue; }
            var r = mi.Invoke(target, a);
            // An IEnumerator from a MonoBehaviour is started as a coroutine rather than just
            // created. Any other result is printed with deep formatting.
            if (r is IEnumerator en && target is MonoBehaviour mb) { mb.StartCoroutine(en); Console.WriteLine(path + " started as a coroutine"); }
            else Console.WriteLine(path + (mi.ReturnType == typeof(void) ? " called" : " returned " + Fmt(r, true)));
            return;
        }
        // When no overload's arguments convert, the last conversion error is thrown.
        throw err;
    }
}
