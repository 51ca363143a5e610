// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode: the touches, keys and axes the host
// sets (EngineHost.SetTouch/EndTouch/SetKey/SetAxis); nothing else is pressed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public float deltaTime { get; internal set; }
        public int tapCount { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        JoystickButton0 = 330,
        JoystickButton1 = 331,
        JoystickButton2 = 332,
        JoystickButton3 = 333,
        JoystickButton4 = 334,
        JoystickButton5 = 335,
        JoystickButton6 = 336,
        JoystickButton7 = 337,
        JoystickButton8 = 338,
        JoystickButton9 = 339,
        JoystickButton10 = 340,
        JoystickButton11 = 341,
        JoystickButton12 = 342,
        JoystickButton13 = 343,
        JoystickButton14 = 344,
        JoystickButton15 = 345,
        JoystickButton16 = 346,
        JoystickButton17 = 347,
        JoystickButton18 = 348,
        JoystickButton19 = 349
    }

    public static class Input
    {
        // The single touch the host drives; frames are counted by Time.frameCount.
        internal static bool s_touching;
        internal static Vector2 s_touchPosition;
        internal static Vector2 s_touchDelta;
        internal static int s_touchBeganFrame;
        internal static int s_touchMovedFrame;

        internal static readonly Dictionary<KeyCode, int> s_keyDownFrame = new Dictionary<KeyCode, int>();
        internal static readonly Dictionary<KeyCode, int> s_keyUpFrame = new Dictionary<KeyCode, int>();
        internal static readonly HashSet<KeyCode> s_keysHeld = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
        internal static Vector3 s_mousePosition;

        internal static void ResetState()
        {
            s_touching = false;
            s_keyDownFrame.Clear();
            s_keyUpFrame.Clear();
            s_keysHeld.Clear();
            s_axes.Clear();
            s_mousePosition = Vector3.zero;
        }

        // The frame an input event set now is seen in: the current one inside a frame, else the next.
        internal static int EventFrame
        {
            get { return Engine.s_inStep ? Time.s_frameCount : Time.s_frameCount + 1; }
        }

        /// <summary>
        /// At most one touch ever exists here, because the host drives a single finger; Unity
        /// reports every finger on the screen.
        /// </summary>
        public static int touchCount { get { return s_touching ? 1 : 0; } }

        public static bool multiTouchEnabled { get; set; }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            Touch t = new Touch();
            // fingerId is always 0 and tapCount always 1 in this stub, whereas Unity gives each
            // finger its own id and counts quick repeated taps.
            t.fingerId = 0;
            t.position = s_touchPosition;
            t.tapCount = 1;
            t.deltaTime = Time.unscaledDeltaTime;
            int frame = Time.s_frameCount;
            // Phase is only Began, Moved or Stationary here; a lifted finger simply drops out of
            // touchCount, so Ended and Canceled never appear, unlike Unity, which reports Ended in
            // the frame the finger lifts.
            if (frame == s_touchBeganFrame)
            {
                t.phase = TouchPhase.Began;
            }
            else if (frame == s_touchMovedFrame)
            {
                t.phase = TouchPhase.Moved;
                t.deltaPosition = s_touchDelta;
            }
            else
            {
                t.phase = TouchPhase.Stationary;
            }
            return t;
        }

        public static Touch[] touches
        {
            get
            {
                Touch[] result = new Touch[touchCount];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = GetTouch(i);
                }
                return result;
            }
        }

        public static Vector3 mousePosition { get { return s_mousePosition; } }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static bool GetKey(KeyCode key) { return s_keysHeld.Contains(key); }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return s_keyDownFrame.TryGetValue(key, out frame) && frame == Time.s_frameCount;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            int frame;
            return s_keyUpFrame.TryGetValue(key, out frame) && frame == Time.s_frameCount;
        }

        public static float GetAxis(string axisName)
        {
            float v;
            return s_axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        /// <summary>
        /// Returns the same value as GetAxis in this stub; in Unity, GetAxis is smoothed and
        /// GetAxisRaw is not.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        public static bool anyKey { get { return s_keysHeld.Count > 0 || s_touching; } }
    }
}
