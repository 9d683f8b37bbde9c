// Stand-in for the game engine (UnityEngine): keyboard/mouse input set by the host, Cursor, Screen, QualitySettings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39,
        LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftCurlyBracket = 123, Pipe = 124, RightCurlyBracket = 125, Tilde = 126, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270,
        KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304,
        RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Vector2 pendingDelta, delta, pendingScroll, scroll;
        static float horizontal, vertical;
        static Dictionary<string, KeyCode> names;

        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta => scroll;

        /// <summary>
        /// Unity polls the devices itself; here the host reports each key change, and GetKey,
        /// GetKeyDown and GetKeyUp only see it after the next FrameStart.
        /// </summary>
        public static void SetKey(KeyCode k, bool isDown)
        {
            if (isDown && pending.Add(k)) pendingDown.Add(k);
            else if (!isDown && pending.Remove(k)) pendingUp.Add(k);
        }
        public static void SetMouseButton(int b, bool isDown) => SetKey(KeyCode.Mouse0 + b, isDown);
        public static void SetMouseDelta(float dx, float dy) { pendingDelta += new Vector2(dx, dy); }
        public static void SetMousePosition(Vector3 p) { mousePosition = p; }
        public static void SetScroll(Vector2 d) { pendingScroll += d; }

        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        public static bool GetKey(string name) => held.Contains(Key(name));
        public static bool GetMouseButton(int b) => held.Contains(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonDown(int b) => down.Contains(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonUp(int b) => up.Contains(KeyCode.Mouse0 + b);

        public static float GetAxisRaw(string axis)
        {
            switch (axis)
            {
                case "Horizontal": return Dir(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
                case "Vertical": return Dir(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
                case "Mouse X": return delta.x * 0.1f;
                case "Mouse Y": return delta.y * 0.1f;
                case "Mouse ScrollWheel": return scroll.y * 0.1f;
                default: throw new ArgumentException("Input Axis " + axis + " is not setup.");
            }
        }
        public static float GetAxis(string axis) => axis == "Horizontal" ? horizontal : axis == "Vertical" ? vertical : GetAxisRaw(axis);

        static float Dir(KeyCode p1, KeyCode p2, KeyCode n1, KeyCode n2) =>
            (GetKey(p1) || GetKey(p2) ? 1f : 0f) - (GetKey(n1) || GetKey(n2) ? 1f : 0f);

        // engine-like digital axis: sensitivity 3 toward the target, gravity 3 back to 0, snap to 0 on reversal
        static float Step(float value, float target, float dt)
        {
            if (target == 0) return Mathf.MoveTowards(value, 0, 3f * dt);
            if (value != 0 && Math.Sign(value) != Math.Sign(target)) value = 0;
            return Mathf.MoveTowards(value, target, 3f * dt);
        }

        static KeyCode Key(string name)
        {
            if (names == null)
            {
                var d = new Dictionary<string, KeyCode>();
                foreach (KeyCode k in Enum.GetValues(typeof(KeyCode))) d[Name(k)] = k;
                names = d;
            }
            if (name != null && names.TryGetValue(name, out KeyCode c)) return c;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        static string Name(KeyCode k)
        {
            if (k >= KeyCode.A && k <= KeyCode.Z) return ((char)k).ToString();
            if (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) return ((char)k).ToString();
            if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9) return "[" + (k - KeyCode.Keypad0) + "]";
            if (k >= KeyCode.F1 && k <= KeyCode.F15) return "f" + (k - KeyCode.F1 + 1);
            if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6) return "mouse " + (k - KeyCode.Mouse0);
            switch (k)
            {
                case KeyCode.None: return "none";
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                case KeyCode.LeftShift: return "left shift";
                case KeyCode.RightShift: return "right shift";
                case KeyCode.LeftControl: return "left ctrl";
                case KeyCode.RightControl: return "right ctrl";
                case KeyCode.LeftAlt: return "left alt";
                case KeyCode.RightAlt: return "right alt";
                case KeyCode.KeypadPeriod: return "[.]";
                case KeyCode.KeypadDivide: return "[/]";
                case KeyCode.KeypadMultiply: return "[*]";
                case KeyCode.KeypadMinus: return "[-]";
                case KeyCode.KeypadPlus: return "[+]";
                case KeyCode.KeypadEquals: return "equals";
                case KeyCode.KeypadEnter: return "enter";
                case KeyCode.PageUp: return "page up";
                case KeyCode.PageDown: return "page down";
                case KeyCode.CapsLock: return "caps lock";
                case KeyCode.ScrollLock: return "scroll lock";
                case KeyCode.Numlock: return "numlock";
            }
            int v = (int)k;
            if (v > 32 && v < 127) return ((char)v).ToString();
            return k.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Unity has no such call: the host must run FrameStart before game code reads input and
        /// FrameEnd after it, so GetKeyDown, GetKeyUp and the mouse and scroll deltas last one
        /// frame.
        /// </summary>
        internal static void FrameStart()
        {
            held = new HashSet<KeyCode>(pending);
            down = new HashSet<KeyCode>(pendingDown);
            up = new HashSet<KeyCode>(pendingUp);
            pendingDown.Clear();
            pendingUp.Clear();
            delta = pendingDelta; pendingDelta = Vector2.zero;
            scroll = pendingScroll; pendingScroll = Vector2.zero;
            horizontal = Step(horizontal, GetAxisRaw("Horizontal"), Time.deltaTime);
            vertical = Step(vertical, GetAxisRaw("Vertical"), Time.deltaTime);
        }

        internal static void FrameEnd()
        {
            down.Clear();
            up.Clear();
            delta = scroll = Vector2.zero;
        }

        internal static void ResetState()
        {
            pending.Clear(); pendingDown.Clear(); pendingUp.Clear();
            held.Clear(); down.Clear(); up.Clear();
            pendingDelta = delta = pendingScroll = scroll = Vector2.zero;
            horizontal = vertical = 0;
            mousePosition = Vector3.zero;
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        /// <summary>
        /// Only stored here; in Unity setting visible or lockState hides or locks the real cursor.
        /// </summary>
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
        internal static void ResetState() { visible = true; lockState = CursorLockMode.None; }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        /// <summary>
        /// Always 1920 x 1080 at 60 Hz here, whatever SetResolution was given; Unity reports the
        /// display's current mode.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080, refreshRate = 60 };
        /// <summary>
        /// A fixed list of four modes; Unity lists the modes the monitor supports.
        /// </summary>
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1366, height = 768, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };
        /// <summary>
        /// Takes effect at once here; Unity applies a resolution change only when the current frame
        /// finishes.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        internal static void ResetState() { width = 1920; height = 1080; fullScreen = true; }
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; } = 1;
        internal static void ResetState() { masterTextureLimit = 0; antiAliasing = 0; vSyncCount = 1; }
    }
}
