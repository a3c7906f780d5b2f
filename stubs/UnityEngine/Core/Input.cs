// Stands in for UnityEngine.Input: one finger and the back key, driven by Host.Press and Host.Key.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended, Canceled }
    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Queue<Vector2> presses = new Queue<Vector2>();
        internal static HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Touch? touch;
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touch == null ? 0 : 1;
        public static Touch GetTouch(int index) => touch.Value;
        /// <summary>
        /// True only in the frame a press begins; Unity's GetMouseButton stays true for every frame
        /// the button is held.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && touch?.phase == TouchPhase.Began;
        public static bool GetMouseButtonDown(int button) => GetMouseButton(button);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        // a press is down for one frame, lifted the next
        internal static void Step()
        {
            keys.Clear();
            keys.UnionWith(queuedKeys);
            queuedKeys.Clear();
            if (touch?.phase == TouchPhase.Began) touch = new Touch { position = touch.Value.position, phase = TouchPhase.Ended };
            else if (presses.Count > 0) { mousePosition = presses.Dequeue(); touch = new Touch { position = mousePosition, phase = TouchPhase.Began }; }
            else touch = null;
        }
    }
}
