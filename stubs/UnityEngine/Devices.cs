// Stand-in for the Unity engine: time, input, cursor and log. The host sets the time and the input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow
    }

    public static class Input
    {
        // What the host holds down: axes by name, buttons by name, keys.
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// An axis the host never set reads 0 here, unlike Unity, which throws.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);

        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }

        public static bool visible { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }
}
