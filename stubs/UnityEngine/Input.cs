// Stand-in for the Unity engine: keys the host holds each frame, and the axes of the project's Input Manager.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        /// <summary>
        /// Values here count from zero, unlike Unity's KeyCode, where A is 97, so numeric key names
        /// differ.
        /// </summary>
        A, D, F, G, H, J, K, O, P, S, T, W, Space, F8, F10, LeftArrow, RightArrow
    }

    public static class Input
    {
        static readonly Dictionary<string, (KeyCode negative, KeyCode positive)> axes = new Dictionary<string, (KeyCode, KeyCode)>
        {
            ["Horizontal"] = (KeyCode.A, KeyCode.D),
            ["Vertical"] = (KeyCode.S, KeyCode.W),
            ["camHorizontal"] = (KeyCode.LeftArrow, KeyCode.RightArrow),
        };
        static readonly Dictionary<string, float> smoothed = new Dictionary<string, float>();
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>();

        internal static void Next(IEnumerable<KeyCode> keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
            foreach (var axis in axes.Keys)
            {
                float value = GetAxis(axis);
                float step = 3 * Time.deltaTime;
                smoothed[axis] = value + Mathf.Clamp(GetAxisRaw(axis) - value, -step, step);
            }
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);

        public static float GetAxisRaw(string axisName)
        {
            return (GetKey(axes[axisName].positive) ? 1 : 0) - (GetKey(axes[axisName].negative) ? 1 : 0);
        }

        public static float GetAxis(string axisName) => smoothed.TryGetValue(axisName, out float value) ? value : 0;
    }
}
