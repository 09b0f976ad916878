// Stand-in for Unity's Time, Input, KeyCode, Screen, SleepTimeout and Debug: the frame clock, the
// input the host hands over for one frame, and the log. Not Unity's code; written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.now;
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow, Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseDown, mouseUp;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>
        /// Only button 0 is tracked, so other buttons always give false here, unlike Unity, which
        /// reports each button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        /// <summary>
        /// These can be set here, unlike Unity, where the screen size is read-only and comes from
        /// the display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString() ?? "Null");

        public static void LogWarning(object message) => Engine.Log("Warning: " + message);

        public static void LogError(object message) => Engine.Log("Error: " + message);
    }
}
