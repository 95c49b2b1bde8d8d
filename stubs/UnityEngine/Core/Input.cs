// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase (Unity engine): the keyboard state
// of the current frame, fed by the host (Engine.PressKey/ReleaseKey/TypeText); there is no mouse,
// touch screen or accelerometer, so those read as idle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The keys src names, with the engine's numbers (letters are contiguous).</summary>
    public enum KeyCode
    {
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Equals = 61,
        BackQuote = 96,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        /// <summary>The project's input-manager buttons and axes, by the keys that drive them.
        /// The project settings are not part of src, so the keys are read from the callers:
        /// "Dialog" is Space (MyWorldLayer's comment), "Ctrl" the left and "TCtrl" the right
        /// Control key (two- and three-finger gestures); HRun/VRun, "Look" and "Mouse X" have no
        /// key here (sticks and mouse: RoleController walks with W/A/S/D and turns with Q/E, while
        /// the arrow keys walk the spoken menus).</summary>
        private static readonly Dictionary<string, KeyCode[][]> Axes = new Dictionary<string, KeyCode[][]>
        {
            { "Up", new[] { new[] { KeyCode.UpArrow }, new KeyCode[0] } },
            { "Down", new[] { new[] { KeyCode.DownArrow }, new KeyCode[0] } },
            { "Left", new[] { new[] { KeyCode.LeftArrow }, new KeyCode[0] } },
            { "Right", new[] { new[] { KeyCode.RightArrow }, new KeyCode[0] } },
            { "Submit", new[] { new[] { KeyCode.Return, KeyCode.KeypadEnter }, new KeyCode[0] } },
            { "Cancel", new[] { new[] { KeyCode.Escape }, new KeyCode[0] } },
            { "Dialog", new[] { new[] { KeyCode.Space }, new KeyCode[0] } },
            { "Ctrl", new[] { new[] { KeyCode.LeftControl }, new KeyCode[0] } },
            { "TCtrl", new[] { new[] { KeyCode.RightControl }, new KeyCode[0] } },
            { "Shift", new[] { new[] { KeyCode.LeftShift, KeyCode.RightShift }, new KeyCode[0] } },
            { "HRun", new[] { new KeyCode[0], new KeyCode[0] } },
            { "VRun", new[] { new KeyCode[0], new KeyCode[0] } },
            { "Look", new[] { new KeyCode[0], new KeyCode[0] } },
            { "Mouse X", new[] { new KeyCode[0], new KeyCode[0] } }
        };

        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static readonly List<KeyValuePair<KeyCode, bool>> queued = new List<KeyValuePair<KeyCode, bool>>();
        internal static string typed = "";
        internal static string typedNext = "";

        /// <summary>Applies the host's queued presses and releases; a key pressed in this frame
        /// is released at the next one at the earliest.</summary>
        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            List<KeyValuePair<KeyCode, bool>> later = new List<KeyValuePair<KeyCode, bool>>();
            foreach (KeyValuePair<KeyCode, bool> e in queued)
            {
                if (later.Count > 0 || (!e.Value && down.Contains(e.Key)))
                {
                    later.Add(e);
                }
                else if (e.Value ? held.Add(e.Key) : held.Remove(e.Key))
                {
                    (e.Value ? down : up).Add(e.Key);
                }
            }
            queued.Clear();
            queued.AddRange(later);
            typed = typedNext;
            typedNext = "";
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static bool anyKey
        {
            get { return held.Count > 0; }
        }

        public static bool anyKeyDown
        {
            get { return down.Count > 0; }
        }

        /// <summary>The text typed in this frame.</summary>
        public static string inputString
        {
            get { return typed; }
        }

        private static KeyCode[][] Axis(string name)
        {
            KeyCode[][] keys;
            if (!Axes.TryGetValue(name, out keys))
            {
                throw new ArgumentException("Input Button " + name + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
            }
            return keys;
        }

        public static bool GetButton(string buttonName)
        {
            return Array.Exists(Axis(buttonName)[0], held.Contains);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return Array.Exists(Axis(buttonName)[0], down.Contains);
        }

        /// <summary>1 for the positive keys, -1 for the negative ones, 0 for none or
        /// both.</summary>
        public static float GetAxis(string axisName)
        {
            KeyCode[][] keys = Axis(axisName);
            return (Array.Exists(keys[0], held.Contains) ? 1f : 0f) - (Array.Exists(keys[1], held.Contains) ? 1f : 0f);
        }

        /// <summary>Clears the held keys until they are pressed again.</summary>
        public static void ResetInputAxes()
        {
            held.Clear();
            down.Clear();
            up.Clear();
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch[] touches
        {
            get { return new Touch[0]; }
        }

        public static Vector3 acceleration
        {
            get { return Vector3.zero; }
        }
    }
}
