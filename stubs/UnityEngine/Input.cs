// Stand-in for Unity's Input: nothing is pressed unless the host presses it (Input.Press); a press
// or release shows on the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, R = 114, V = 118, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, F10 = 291, F11 = 292, RightControl = 305, LeftControl = 306 }

    public static partial class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> downFrames = new Dictionary<KeyCode, int>(), upFrames = new Dictionary<KeyCode, int>();

        /// <summary>Host call: the key goes down on the next frame and stays held until released.</summary>
        public static void Press(KeyCode key) { held.Add(key); downFrames[key] = Time.frameCount + 1; }
        public static void Release(KeyCode key) { if (held.Remove(key)) upFrames[key] = Time.frameCount + 1; }

        public static bool GetKeyDown(KeyCode key) => downFrames.TryGetValue(key, out int f) && f == Time.frameCount;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => upFrames.TryGetValue(key, out int f) && f == Time.frameCount;
        public static Vector3 mousePosition { get; set; }
    }
}
