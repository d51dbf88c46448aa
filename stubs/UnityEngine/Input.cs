// Stand-in for UnityEngine.Input and Touch (Unity engine, not rebuilt): no device; the host or a test sets
// the touches, mouse buttons and axes the game reads.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's TouchPhase also has Stationary, Ended and Canceled.
    /// </summary>
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Touch[] touches = new Touch[0];
        private static readonly HashSet<int> buttons = new HashSet<int>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => buttons.Contains(button);
        /// <summary>
        /// Unknown axes give 0 here, while Unity throws for an axis not set up in its input
        /// manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        public static void SetTouches(params Touch[] current)
        {
            touches = current ?? new Touch[0];
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down)
            {
                buttons.Add(button);
            }
            else
            {
                buttons.Remove(button);
            }
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }
}
