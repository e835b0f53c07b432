// Stand-in for Unity's API: Input, KeyCode and Cursor. Not Unity: the host sets the axes, keys
// and gamepad names with the host-only setters below.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        R,
        Escape,
        UpArrow,
        DownArrow,
        Mouse0,
        Mouse1,
        JoystickButton0,
        JoystickButton1,
        JoystickButton7,
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static string[] joystickNames = new string[0];

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static string[] GetJoystickNames() => joystickNames;

        /// <summary>Host-only: sets an axis until it is set again.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Host-only: presses or releases a key; GetKeyDown and GetKeyUp see it for the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        /// <summary>Host-only: the names of the connected gamepads.</summary>
        public static void SetJoystickNames(params string[] names) => joystickNames = names;

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            EndFrame();
            joystickNames = new string[0];
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }
}
