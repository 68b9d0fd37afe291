// Stand-in for Unity's Input and KeyCode (engine not rebuilt): keys, axes and the mouse, fed by the player's commands.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> s_Holding = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Always 0 here, while Unity counts the current touches.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static bool anyKey { get { return s_Held.Count > 0; } }
        public static bool anyKeyDown { get { return s_Down.Count > 0; } }

        // The key is down during the next frame, and up the frame after.
        public static void PressKey(KeyCode key) { s_Pending.Add(key); }
        public static void SetAxis(string axis, float value) { s_Axes[axis] = value; }
        // A held key is down during the next frame and stays held until it is let go.
        public static void HoldKey(KeyCode key, bool hold) { if (hold) { s_Pending.Add(key); s_Holding.Add(key); } else s_Holding.Remove(key); }

        internal static void BeginFrame()
        {
            s_Up.Clear();
            s_Up.UnionWith(s_Held);
            s_Held.Clear();
            s_Down.Clear();
            s_Down.UnionWith(s_Pending);
            s_Held.UnionWith(s_Pending);
            s_Held.UnionWith(s_Holding);
            s_Up.ExceptWith(s_Held);
            s_Pending.Clear();
        }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetKey(string name) { return GetKey(KeyFor(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyFor(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyFor(name)); }
        static KeyCode KeyFor(string name)
        {
            if (name.Length == 1 && char.IsLetter(name[0])) name = name.ToUpperInvariant();
            if (name == "space") return KeyCode.Space;
            // An unknown key name gives KeyCode.None here, so the string forms return false, where
            // Unity throws an ArgumentException.
            return System.Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;
        }

        /// <summary>
        /// Key axes here jump straight to their value with no smoothing, unlike Unity's GetAxis, so
        /// this and GetAxisRaw agree; the two key pairs are added, so holding D and RightArrow
        /// gives 2.
        /// </summary>
        public static float GetAxis(string axis)
        {
            if (s_Axes.TryGetValue(axis, out float v)) return v;
            switch (axis)
            {
                case "Horizontal": return Pair(KeyCode.D, KeyCode.A) + Pair(KeyCode.RightArrow, KeyCode.LeftArrow);
                case "Vertical": return Pair(KeyCode.W, KeyCode.S) + Pair(KeyCode.UpArrow, KeyCode.DownArrow);
                default: return 0f;
            }
        }
        public static float GetAxisRaw(string axis) { return GetAxis(axis); }
        static float Pair(KeyCode plus, KeyCode minus) { return (GetKey(plus) ? 1f : 0f) - (GetKey(minus) ? 1f : 0f); }

        static readonly Dictionary<string, KeyCode> s_Buttons = new Dictionary<string, KeyCode>
        { { "Fire1", KeyCode.LeftControl }, { "Fire2", KeyCode.LeftAlt }, { "Fire3", KeyCode.LeftShift }, { "Jump", KeyCode.Space }, { "Submit", KeyCode.Return }, { "Cancel", KeyCode.Escape } };
        /// <summary>
        /// A button name not in the table gives false here, where Unity throws an ArgumentException
        /// for an input that is not set up.
        /// </summary>
        public static bool GetButton(string button) { return s_Buttons.TryGetValue(button, out KeyCode k) && GetKey(k); }
        public static bool GetButtonDown(string button) { return s_Buttons.TryGetValue(button, out KeyCode k) && GetKeyDown(k); }
        public static bool GetButtonUp(string button) { return s_Buttons.TryGetValue(button, out KeyCode k) && GetKeyUp(k); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        RightAlt = 307, LeftAlt = 308, RightCommand = 309, LeftCommand = 310,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
    }
}
