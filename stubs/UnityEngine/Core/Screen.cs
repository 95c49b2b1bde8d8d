// Stand-in for UnityEngine.Screen, QualitySettings, Cursor, SystemInfo, SleepTimeout and their
// enums (Unity engine): plain values, as there is no window or graphics device.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum ScreenOrientation
    {
        LandscapeLeft = 3
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public enum CursorMode
    {
        Auto
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;

        public static int height { get; private set; } = 720;

        public static bool fullScreen { get; set; }

        public static int sleepTimeout { get; set; }

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        internal static int level;

        public static void SetQualityLevel(int index)
        {
            level = index;
        }
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }

        /// <summary>
        /// An empty body: the cursor image never changes in this stub, unlike Unity, which swaps
        /// it.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
        }
    }

    public static class SystemInfo
    {
        /// <summary>A hash of the machine and user names, the same on every run.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }
}
