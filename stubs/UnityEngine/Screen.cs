// Stand-in for Unity's Screen: one window on one 1920x1080 display; SetResolution and fullScreen
// change what the code reads back.

namespace UnityEngine
{
    public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

    public partial struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public override string ToString() => width + " x " + height;
    }

    public partial struct DisplayInfo
    {
        public int width;
        public int height;
    }

    public static partial class Screen
    {
        /// <summary>
        /// A fixed list here; Unity lists the modes the actual display supports, each with a
        /// refresh rate.
        /// </summary>
        static readonly Resolution[] modes =
        {
            new Resolution { width = 800, height = 600 }, new Resolution { width = 1024, height = 768 },
            new Resolution { width = 1280, height = 720 }, new Resolution { width = 1366, height = 768 },
            new Resolution { width = 1600, height = 900 }, new Resolution { width = 1920, height = 1080 },
        };

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static bool fullScreen
        {
            get => fullScreenMode != FullScreenMode.Windowed;
            set => fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
        }
        /// <summary>The display's modes, smallest first, as Unity lists them.</summary>
        public static Resolution[] resolutions => (Resolution[])modes.Clone();
        public static DisplayInfo mainWindowDisplayInfo => new DisplayInfo { width = modes[modes.Length - 1].width, height = modes[modes.Length - 1].height };

        /// <summary>A fresh player: the display's full size, full screen.</summary>
        internal static void Reset() => SetResolution(mainWindowDisplayInfo.width, mainWindowDisplayInfo.height, FullScreenMode.FullScreenWindow);
        public static void SetResolution(int width, int height, bool fullscreen) =>
            SetResolution(width, height, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed);
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) => SetResolution(width, height, fullscreen);
        /// <summary>
        /// The size reads back at once here; Unity applies the switch only when the current frame
        /// ends.
        /// </summary>
        public static void SetResolution(int width, int height, FullScreenMode mode)
        {
            // Unity ignores sizes below one pixel.
            if (width > 0 && height > 0) { Screen.width = width; Screen.height = height; }
            fullScreenMode = mode;
        }
    }
}
