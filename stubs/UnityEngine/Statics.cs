// Plain stand-in for the Unity engine: replaces Time, Input, KeyCode, PlayerPrefs, Debug, Gizmos, Screen and
// Application. Keys come from the host (Engine.Press/Release), PlayerPrefs live in memory for the run, and logs and
// the quit are recorded in Engine.Events.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledTime;
        public static float time { get => (float)now; internal set => now = value; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Mouse0 = 323, Mouse1 = 324
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.heldLastFrame.Contains(key);
        static bool GetKeyUp(KeyCode key) => !Engine.held.Contains(key) && Engine.heldLastFrame.Contains(key);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        /// <summary>-1, 0 or 1: "Horizontal" from A/D and the left/right arrows, "Vertical" from S/W and down/up.</summary>
        public static float GetAxisRaw(string axisName)
        {
            bool Any(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b);
            return axisName switch
            {
                "Horizontal" => (Any(KeyCode.D, KeyCode.RightArrow) ? 1 : 0) - (Any(KeyCode.A, KeyCode.LeftArrow) ? 1 : 0),
                "Vertical" => (Any(KeyCode.W, KeyCode.UpArrow) ? 1 : 0) - (Any(KeyCode.S, KeyCode.DownArrow) ? 1 : 0),
                _ => throw new System.ArgumentException($"Input Axis {axisName} is not setup."),
            };
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Record("log: " + message);
        /// <summary>The editor's drawing: does nothing here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    /// <summary>The editor's drawing: does nothing here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Screen
    {
        public static bool fullScreen { get; set; } = true;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.QuitRequested = true;
            Engine.Record("quit");
        }
    }
}
