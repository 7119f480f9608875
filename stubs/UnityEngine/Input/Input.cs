// Stand-in for Unity's Input (UnityEngine): there is no device, so keys, buttons, touches, axes, mouse and tilt are values the host sets; a press or release shows in the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();
        static readonly Dictionary<KeyCode, int> released = new Dictionary<KeyCode, int>();
        static readonly HashSet<string> heldButtons = new HashSet<string>();
        static readonly Dictionary<string, int> pressedButtons = new Dictionary<string, int>();
        static readonly Dictionary<string, int> releasedButtons = new Dictionary<string, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touchList = new Touch[0];

        static Input()
        {
            Engine.OnReset += ResetState;
        }

        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }
        public static Vector3 acceleration { get; set; } = new Vector3(0f, 0f, -1f);
        public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.LandscapeLeft;
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool mousePresent { get; set; }
        public static bool touchSupported { get; set; } = true;

        public static int touchCount => touchList.Length;
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static bool anyKey => held.Count > 0 || heldButtons.Count > 0;
        public static bool anyKeyDown => Count(pressed) > 0 || Count(pressedButtons) > 0;

        public static Touch GetTouch(int index) => touchList[index];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// A press made while frame 5 runs gives true in frame 5 and again in frame 6, because
        /// ThisFrame accepts any frameCount up to the edge's frame plus one; Unity's GetKeyDown is
        /// true in one frame only. GetKeyUp, the button edges and anyKeyDown count frames the same
        /// way.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => ThisFrame(pressed, key);
        public static bool GetKeyUp(KeyCode key) => ThisFrame(released, key);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        public static bool GetButton(string buttonName) => heldButtons.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => ThisFrame(pressedButtons, buttonName);
        public static bool GetButtonUp(string buttonName) => ThisFrame(releasedButtons, buttonName);

        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws ArgumentException
        /// for a name its input settings do not define; an unknown name in GetButton and its edges
        /// likewise gives false here instead of throwing.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        /// <summary>
        /// Gives exactly what GetAxis gives, because no smoothing is applied here, unlike Unity,
        /// where GetAxis is smoothed and GetAxisRaw is not.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        /// <summary>Host: presses (true) or releases (false) a key; the edge shows in the next frame.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key))
            {
                pressed[key] = Time.frameCount;
            }
            else if (!down && held.Remove(key))
            {
                released[key] = Time.frameCount;
            }
        }

        /// <summary>Host: presses or releases mouse button 0 (left), 1 (right) or 2 (middle).</summary>
        public static void SetMouseButton(int button, bool down) => SetKey(KeyCode.Mouse0 + button, down);

        /// <summary>Host: presses or releases a named virtual button.</summary>
        public static void SetButton(string buttonName, bool down)
        {
            if (down && heldButtons.Add(buttonName))
            {
                pressedButtons[buttonName] = Time.frameCount;
            }
            else if (!down && heldButtons.Remove(buttonName))
            {
                releasedButtons[buttonName] = Time.frameCount;
            }
        }

        /// <summary>Host: the value GetAxis returns for a named axis.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Host: the touches on the screen from now on.</summary>
        public static void SetTouches(params Touch[] current) => touchList = current == null ? new Touch[0] : (Touch[])current.Clone();

        /// <summary>An edge made while frame F had run is seen by frame F + 1 only.</summary>
        static bool ThisFrame<T>(Dictionary<T, int> edges, T key) => edges.TryGetValue(key, out int frame) && Time.frameCount <= frame + 1;

        static int Count<T>(Dictionary<T, int> edges)
        {
            int n = 0;
            foreach (int frame in edges.Values)
            {
                if (Time.frameCount <= frame + 1)
                {
                    n++;
                }
            }
            return n;
        }

        static void ResetState()
        {
            held.Clear();
            pressed.Clear();
            released.Clear();
            heldButtons.Clear();
            pressedButtons.Clear();
            releasedButtons.Clear();
            axes.Clear();
            touchList = new Touch[0];
            mousePosition = Vector3.zero;
            mouseScrollDelta = Vector2.zero;
            acceleration = new Vector3(0f, 0f, -1f);
            deviceOrientation = DeviceOrientation.LandscapeLeft;
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public float radius { get; set; }
        public TouchType type { get; set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum TouchType
    {
        Direct,
        Indirect,
        Stylus
    }
}
