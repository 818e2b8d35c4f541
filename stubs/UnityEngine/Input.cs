// Stand-in for Unity's Input: nothing is pressed unless the host presses it (Input.Press).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, F10 = 291, F11 = 292 }

    public static partial class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static int downFrame = -1;

        /// <summary>Host call: the key goes down on the next frame.</summary>
        public static void Press(KeyCode key) { down.Add(key); held.Add(key); downFrame = Time.frameCount + 1; }
        public static void Release(KeyCode key) => held.Remove(key);

        public static bool GetKeyDown(KeyCode key) => Time.frameCount == downFrame && down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static Vector3 mousePosition { get; set; }
    }
}
