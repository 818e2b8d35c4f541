// Stand-in for the rest of Unity's Input (axes, virtual buttons, mouse buttons, touches): nothing
// is pressed or moved unless the host does it; a press or release shows on the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, int> buttonDownFrames = new Dictionary<string, int>();
        static readonly HashSet<int> mouseHeld = new HashSet<int>();
        static readonly Dictionary<int, int> mouseUpFrames = new Dictionary<int, int>();

        /// <summary>Host call: holds an axis ("Horizontal", "Vertical" …) at a value in [-1, 1].</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = Mathf.Clamp(value, -1f, 1f);
        /// <summary>Host call: a virtual button ("Fire1" …) goes down on the next frame.</summary>
        public static void PressButton(string buttonName) => buttonDownFrames[buttonName] = Time.frameCount + 1;
        /// <summary>Host calls: a mouse button (0 left, 1 right, 2 middle) is held from now, or released on the next frame.</summary>
        public static void PressMouse(int button) => mouseHeld.Add(button);
        public static void ReleaseMouse(int button)
        {
            if (mouseHeld.Remove(button)) mouseUpFrames[button] = Time.frameCount + 1;
        }

        /// <summary>A fresh player: nothing pressed, held or moved.</summary>
        internal static void Reset()
        {
            held.Clear(); downFrames.Clear(); upFrames.Clear(); axes.Clear(); buttonDownFrames.Clear();
            mouseHeld.Clear(); mouseUpFrames.Clear(); mousePosition = default; touchCount = 0;
        }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetButtonDown(string buttonName) => buttonDownFrames.TryGetValue(buttonName, out int f) && f == Time.frameCount;
        public static bool GetMouseButton(int button) => mouseHeld.Contains(button);
        public static bool GetMouseButtonUp(int button) => mouseUpFrames.TryGetValue(button, out int f) && f == Time.frameCount;
        /// <summary>Set by the host to simulate fingers on a touch screen.</summary>
        public static int touchCount { get; set; }
    }
}
