// Stand-in for the game engine's input (UnityEngine.Input): one finger and the keys, fed by a host
// or a test through TouchDown, TouchMove, TouchUp, PressKey and SetAxis (the stand-in's own calls). Each fed
// event is seen by the game in a frame of its own.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        I = 105
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static readonly Queue<(TouchPhase phase, Vector2 position)> fed = new Queue<(TouchPhase, Vector2)>();
        private static readonly Queue<KeyCode> keys = new Queue<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static bool fingerDown;
        private static Touch current;
        private static KeyCode keyThisFrame;

        public static int touchCount => fingerDown ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
            return current;
        }

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && keyThisFrame == key;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        /// <summary>A finger goes down at the screen point, in pixels.</summary>
        public static void TouchDown(float x, float y) => fed.Enqueue((TouchPhase.Began, new Vector2(x, y)));

        /// <summary>The finger that is down moves to the screen point.</summary>
        public static void TouchMove(float x, float y) => fed.Enqueue((TouchPhase.Moved, new Vector2(x, y)));

        /// <summary>The finger is lifted where it is.</summary>
        public static void TouchUp() => fed.Enqueue((TouchPhase.Ended, Vector2.zero));

        public static void PressKey(KeyCode key) => keys.Enqueue(key);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void BeginFrame()
        {
            keyThisFrame = keys.Count > 0 ? keys.Dequeue() : KeyCode.None;
            if (fed.Count == 0)
            {
                if (fingerDown)
                {
                    current.phase = TouchPhase.Stationary;
                }
                return;
            }
            (TouchPhase phase, Vector2 position) = fed.Dequeue();
            if (phase == TouchPhase.Began)
            {
                fingerDown = true;
                current = new Touch { position = position, phase = TouchPhase.Began };
            }
            else if (!fingerDown)
            {
                return;
            }
            else if (phase == TouchPhase.Moved)
            {
                current.position = position;
                current.phase = TouchPhase.Moved;
            }
            else
            {
                current.phase = TouchPhase.Ended;
            }
        }

        internal static void EndFrame()
        {
            if (fingerDown && current.phase == TouchPhase.Ended) fingerDown = false;
        }

        internal static void ResetState()
        {
            fed.Clear();
            keys.Clear();
            axes.Clear();
            fingerDown = false;
            keyThisFrame = KeyCode.None;
        }
    }
}
