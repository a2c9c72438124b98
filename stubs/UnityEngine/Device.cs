// Stand-in for UnityEngine's display settings: Screen, Resolution, Cursor and QualitySettings — values kept, no window.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        // The display this player pretends to run on, and the sizes it offers (smallest first, the display's own last).
        static readonly Resolution sDisplay = new Resolution { width = 1920, height = 1080 };
        static readonly Resolution[] sOffered =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            sDisplay,
        };

        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; set; }

        public static Resolution currentResolution { get { return fullScreen ? new Resolution { width = width, height = height } : sDisplay; } }

        /// <summary>
        /// A fixed list of three sizes here; Unity lists the modes the monitor supports.
        /// </summary>
        public static Resolution[] resolutions { get { return (Resolution[])sOffered.Clone(); } }

        /// <summary>
        /// The change applies at once here; Unity switches resolution only when the current frame
        /// ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum CursorMode { Auto = 0 }

    public static class Cursor
    {
        static Texture2D sTexture;
        static Vector2 sHotspot;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            sTexture = texture;
            sHotspot = hotspot;
        }
    }

    public static class QualitySettings
    {
        static int sLevel = 2;

        public static int antiAliasing;

        public static void SetQualityLevel(int index)
        {
            sLevel = index;
        }
    }
}
