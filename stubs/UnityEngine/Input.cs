// Stand-in for UnityEngine.Input and KeyCode: key and mouse state fed by the player through EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
    // Ranges the game walks with ++: A..Z, Alpha0..Alpha9, UpArrow..LeftArrow, F1..F15, Mouse0..Mouse6.
    public enum KeyCode
    {
        None = 0,
        Tab = 9,
        Escape = 27,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        /// <summary>
        /// Keypad7 and Keypad8 have no names here, unlike Unity, where they are 263 and 264;
        /// Keypad9 keeps Unity's 265.
        /// </summary>
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad9 = 265,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        LeftAlt = 308,
        /// <summary>
        /// Mouse1 to Mouse5 are unnamed here, unlike Unity's 324 to 328, but GetMouseButton still
        /// reaches them as Mouse0 + button.
        /// </summary>
        Mouse0 = 323, Mouse6 = 329,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> sHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> sUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) { return sHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return sUp.Contains(key); }

        public static bool GetMouseButton(int button) { return sHeld.Contains(KeyCode.Mouse0 + button); }

        public static bool anyKey { get { return sHeld.Count > 0; } }
        public static bool anyKeyDown { get { return sDown.Count > 0; } }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down && sHeld.Add(key))
                sDown.Add(key);
            else if (!down && sHeld.Remove(key))
                sUp.Add(key);
        }

        // Down/up edges last one frame.
        internal static void EndFrame()
        {
            sDown.Clear();
            sUp.Clear();
        }
    }
}
