// Stand-in for Unity's Input: touches and key presses set by the player for the coming frame.
using System;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;

        public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static KeyCode keyDown = KeyCode.None;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }

        /// <summary>The touch at that index; past touchCount an empty touch.</summary>
        public static Touch GetTouch(int index) { return index >= 0 && index < current.Length ? current[index] : new Touch(); }

        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && keyDown == key; }

        /// <summary>A touch that began this frame stands for the mouse button going down.</summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && Array.Exists(current, t => t.phase == TouchPhase.Began); }

        /// <summary>Sets the touches the game sees until they are set again (the player's part).</summary>
        public static void SetTouches(params Touch[] touches)
        {
            current = multiTouchEnabled || touches.Length <= 1 ? touches : new[] { touches[0] };
        }

        /// <summary>Presses a key for the next frame only (the player's part).</summary>
        public static void SetKeyDown(KeyCode key) { keyDown = key; }

        internal static void EndFrame() { keyDown = KeyCode.None; }
    }
}
